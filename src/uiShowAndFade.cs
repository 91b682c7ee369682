/*
 * Shows a UISprite at alpha 0.6 and then fades it away, using a small state machine driven by
 * iTween callbacks. From Off or Out, FadeInIcon moves to In; the tween's completion sets On;
 * Update starts the fade-out after SHOW_MS; and the fade-out's completion returns to Off.
 * FadeInIcon while On restarts the hold timer, and while In it does nothing.
 */
using UnityEngine;

public class uiShowAndFade : MonoBehaviour
{
	enum IconState
	{
		Out,
		On,
		In,
		Off,
	}

	IconState sts;
	UISprite sprt;
	float tweenTimer;
	float onTiming;

	public int IN_MS = 500;
	public int OUT_MS = 1500;
	public int SHOW_MS = 1000;

	void Start ()
	{
		sts = IconState.Off;
		sprt = GetComponent<UISprite>();
	}

	void Update () {
		if ( sts == IconState.On && (Time.time - onTiming) > SHOW_MS / 1000.0f ) {
			FadeOutIcon();
		}
	}

	public void FadeInIcon () {
		if (sts == IconState.On) {
			ResetOnTimer();
			return;

		} else if (sts == IconState.Out) {
			iTween.Stop(gameObject);
			// Reversing a fade-out starts from the current alpha, so the time scales with the
			// distance left: alpha 0.3 gives 500 × 0.3 / 1000 = 0.15 s.
			iTween.ValueTo(gameObject, iTween.Hash(
				"name", "fadeInIcon",
				"from", sprt.color.a, 
				"to", 0.6f,
				"easetype", iTween.EaseType.easeOutQuad,
				"time", IN_MS * (0.6f - sprt.color.a) / 1000.0f,
				"onupdate", "SetSpriteAlpha",
				"onupdatetarget", gameObject,
				"oncomplete", "ResetOnTimer",
				"oncompletetarget", gameObject
			));
			sts = IconState.In;

		} else if (sts == IconState.Off) {
			iTween.Stop(gameObject);
			iTween.ValueTo(gameObject, iTween.Hash(
				"name", "fadeInIcon",
				"from", sprt.color.a, 
				"to", 0.6f,
				"easetype", iTween.EaseType.easeOutQuad,
				"time", IN_MS / 1000.0f,
				"onupdate", "SetSpriteAlpha",
				"onupdatetarget", gameObject,
				"oncomplete", "ResetOnTimer",
				"oncompletetarget", gameObject
			));
			sts = IconState.In;
		}
	}

	void FadeOutIcon () {
		// iTween reaches SetSpriteAlpha and IconOff by name, so renaming those methods breaks the
		// fade.
		iTween.ValueTo(gameObject, iTween.Hash(
			"name", "fadeOutIcon",
			"from", 0.6f, 
			"to", 0.0f,
			"easetype", iTween.EaseType.easeInOutQuad,
			"time", OUT_MS / 1000.0f,
			"onupdate", "SetSpriteAlpha",
			"onupdatetarget", gameObject,
			"oncomplete", "IconOff",
			"oncompletetarget", gameObject
		));
		sts = IconState.Out;
	}

	void SetSpriteAlpha (float value) {
		Color color = sprt.color;
		color.a = value;
		sprt.color = color;
	}

	void ResetOnTimer () {
		onTiming = Time.time;
		sts = IconState.On;
	}

	void IconOff () {
		iTween.Stop(gameObject);
		// Resets the color to white as well as setting alpha to 0.
		Color color = Color.white;
		color.a = 0.0f;
		sprt.color = color;
		sts = IconState.Off;
	}
}
