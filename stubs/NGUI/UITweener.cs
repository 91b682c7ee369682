// Stand-in for NGUI's tweeners (NGUI): they run in unscaled time and call onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;
	float direction = 1f;
	bool playing;

	public void PlayForward() { Play(1f); }

	public void PlayReverse() { Play(-1f); }

	void Play(float dir) {
		direction = dir;
		playing = true;
	}

	public void ResetToBeginning() {
		factor = direction < 0f ? 1f : 0f;
		Sample(factor);
	}

	/// <summary>
	/// Runs only after PlayForward or PlayReverse here; in NGUI an enabled tweener plays by itself.
	/// </summary>
	public void Update() {
		if (!playing) {
			return;
		}
		factor = duration > 0f ? Mathf.Clamp01(factor + direction * Time.unscaledDeltaTime / duration) : (direction < 0f ? 0f : 1f);
		Sample(factor);
		if (factor == (direction < 0f ? 0f : 1f)) {
			playing = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor) {
		GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor);
	}
}
