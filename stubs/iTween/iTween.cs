// Stand-in for iTween (iTween): ValueTo runs an eased value on the target in scaled time and sends it by message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutQuad, easeInOutQuad, easeOutQuint }

	Hashtable args;
	float from, to, time = 1f, elapsed;
	EaseType easeType = EaseType.linear;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>
	/// Only from, to, time, easetype and the onupdate and oncomplete keys (with their targets) are
	/// read; real iTween also honours keys such as delay, looptype and ignoretimescale.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		if (args.Contains("time")) {
			tween.time = Convert.ToSingle(args["time"]);
		}
		if (args.Contains("easetype")) {
			tween.easeType = (EaseType)args["easetype"];
		}
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	public void Update() {
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Send("onupdate", from + (to - from) * Ease(t));
		if (t < 1f) {
			return;
		}
		enabled = false;
		Destroy(this);
		Send("oncomplete", null);
	}

	void Send(string key, object value) {
		if (!args.Contains(key)) {
			return;
		}
		GameObject receiver = args.Contains(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		if (value == null) {
			receiver.SendMessage((string)args[key]);
		} else {
			receiver.SendMessage((string)args[key], value);
		}
	}

	float Ease(float t) {
		switch (easeType) {
		case EaseType.easeOutQuad:
			return t * (2f - t);
		case EaseType.easeInOutQuad:
			return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
		case EaseType.easeOutQuint:
			return 1f + Mathf.Pow(t - 1f, 5f);
		default:
			return t;
		}
	}
}
