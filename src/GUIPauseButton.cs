/*
 * Pause button that fades out after VISIBLE_MS on screen and comes back when touched. The shown
 * flag tracks visibility. The tweener plays forward to hide and in reverse to show, and
 * OnTweenFinished turns the sprite off once a hide completes.
 */
using UnityEngine;

public class GUIPauseButton : MonoBehaviour
{
	public float VISIBLE_MS;

	private UIButton button;
	private UISprite buttonSprite;
	private UITweener buttonFadeTweener;

	private float ms;
	private bool shown = true;

	public void Start() {
		button = transform.FindChild("Button").GetComponent<UIButton>();
		buttonSprite = button.GetComponent<UISprite>();
		buttonFadeTweener = button.GetComponent<UITweener>();
	}

	public void Update() {
		if (shown) {
			// The timer counts only while shown, in SceneManager.DtMs. Reaching VISIBLE_MS hides
			// the button and restarts the count.
			ms += SceneManager.DtMs;
			if (ms >= VISIBLE_MS) {
				HideButton();
				ms = 0;
			}
		}
	}

	public void ShowButton() {
		buttonSprite.enabled = true;
		buttonFadeTweener.PlayReverse();
		shown = true;
	}

	public void HideButton() {
		buttonFadeTweener.PlayForward();
		shown = false;
	}

	public void OnPressedPause() {
		// A press while hidden restores the button at once by rewinding the tween instead of
		// playing it back. Pause toggles either way.
		if (!shown) {
			buttonSprite.enabled = true;
			buttonFadeTweener.ResetToBeginning();
			shown = true;
		}

		GameManager.Instance.TogglePause();
		ms = 0;
	}

	public void OnPressedOverlap() {
		// Toggles pause only when the button was hidden; a press while it is shown does nothing.
		if (!shown) {
			buttonSprite.enabled = true;
			buttonFadeTweener.ResetToBeginning();
			shown = true;
			GameManager.Instance.TogglePause();
		}
	}

	public void OnPressedActivator() {
		// If it was UNSHOWN and an activator got PRESSED
		if (!shown) {
			// Simply SHOW the button FIRST
			// before activating anything
			ShowButton();
		}
	}

	/// <summary>
	/// Runs for both fade directions. Only a finished hide disables the sprite, because shown is
	/// false only then.
	/// </summary>
	public void OnTweenFinished() {
		if (!shown) {
			buttonSprite.enabled = false;
		}
	}
}
