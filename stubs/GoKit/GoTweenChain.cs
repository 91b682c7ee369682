// Stand-in for GoKit's chains and runner (GoKit): tweens and pauses played one after another with the frames.
using System.Collections.Generic;
using UnityEngine;

public class GoTweenChain : AbstractGoTween {
	class Delay : AbstractGoTween {
		public float left;

		internal override bool Tick(float dt) {
			left -= dt;
			return left <= 0f;
		}
	}

	List<AbstractGoTween> items = new List<AbstractGoTween>();
	int index;

	public GoTweenChain append(AbstractGoTween tween) {
		items.Add(tween);
		return this;
	}

	public GoTweenChain appendDelay(float seconds) {
		Delay delay = new Delay();
		delay.left = seconds;
		items.Add(delay);
		return this;
	}

	internal override bool Tick(float dt) {
		if (index < items.Count && items[index].Tick(dt)) {
			index++;
		}
		return destroyed || index >= items.Count;
	}
}

public class Go : MonoBehaviour {
	static Go instance;
	static List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	public static void AddTween(AbstractGoTween tween) {
		if (!instance) {
			tweens.Clear();
			GameObject runner = new GameObject("GoKit");
			instance = runner.AddComponent<Go>();
			DontDestroyOnLoad(runner);
		}
		tweens.Add(tween);
	}

	public void Update() {
		foreach (AbstractGoTween tween in tweens.ToArray()) {
			if (tween.destroyed || tween.Tick(Time.deltaTime)) {
				tweens.Remove(tween);
			}
		}
	}
}
