/*
 * Fades a full-screen UISprite by tweening its alpha with TweenAlpha. FadeIn plays forward and
 * deactivates the object when done. FadeOut activates it and plays in reverse. Only one onFaded
 * callback is held, so a new fade replaces a pending one. Both fades force Time.timeScale back to
 * 1 first.
 */
using UnityEngine;

public class GUIScreenFader : MonoBehaviour
{
	public float FADE_MS;

	private UISprite sprite;
	private TweenAlpha tweener;

	private System.Action onFaded;

	private Color originalColor;
	
	private bool fadedIn;

	public void Awake() {
		sprite = GetComponent<UISprite>();
        sprite.enabled = true;
        originalColor = sprite.color;
		tweener = GetComponent<TweenAlpha>();
		// FADE_MS is in milliseconds, and the tween duration is in seconds.
		tweener.duration = FADE_MS / 1000f;

		EventDelegate.Add(tweener.onFinished, OnTweenFinished);
	}

	public void FadeIn(System.Action onFaded = null) {
		if (Time.timeScale != 1f) {
			Time.timeScale = 1f;
		}

		fadedIn = true;
		this.onFaded = onFaded;
		tweener.PlayForward();
	}

	public void FadeOut(System.Action onFaded = null) {
		if (Time.timeScale != 1f) {
			Time.timeScale = 1f;
		}

		fadedIn = false;
		this.onFaded = onFaded;
		gameObject.SetActive(true);
		tweener.PlayReverse();
	}

	public void FadeIn(float ms, System.Action onFaded = null) {
		// A custom duration lasts for one fade only, because OnTweenFinished resets it from
		// FADE_MS.
		tweener.duration = ms / 1000f;
		FadeIn(onFaded);
	}

	public void FadeOut(float ms, System.Action onFaded = null) {
		tweener.duration = ms / 1000f;
		FadeOut(onFaded);
	}

	public void SnapIn() {
		Color color = sprite.color;
		color.a = 0f;
		sprite.color = color;
		// Snaps set the alpha directly and rewind the tween without playing it, so no finish
		// callback runs.
		tweener.ResetToBeginning();
		gameObject.SetActive(false);
	}

	public void SnapOut() {
		Color color = sprite.color;
		color.a = 1f;
		sprite.color = color;
		tweener.ResetToBeginning();
		gameObject.SetActive(true);
	}

	public void SetColor(Color color) {
		sprite.color = color;
	}

	public void ResetColor() {
		sprite.color = originalColor;
	}

	public void OnTweenFinished() {
		tweener.duration = FADE_MS / 1000f;
		// The callback runs before any deactivation, so it can start another fade.
		if (onFaded != null) {
			onFaded();
		}
		// Only a finished fade-in hides the overlay. After a fade-out it stays active and covers
		// the screen.
		if (fadedIn) {
			gameObject.SetActive(false);
		}
	}
}
