/*
 * Eases a UIProgressBar toward a value a subclass supplies through getCurrentValue, scaled by
 * maxValue, instead of letting it jump. Update does nothing until initialized is set. Each later
 * frame reads the source value and moves the bar with SmoothDamp.
 */
using UnityEngine;

public abstract class GUIDampedProgressBar : MonoBehaviour
{
	public float MAX_FILL_MS = 1000f;

	protected UIProgressBar uiProgressBar;

	protected float maxValue;
	protected float prevValue;
	protected bool initialized;

	protected float toBarValue;
	protected float dampSecs;
	protected float dampVelocity;

	public virtual void Start() {
		uiProgressBar = GetComponent<UIProgressBar>();
		toBarValue = uiProgressBar.value;
	}

	public virtual void Update() {
		if (!initialized) {
			return;
		}

		updateValue();
	}

	protected void updateValue() {
		float currentValue = getCurrentValue();
		// The target and damp time are recomputed only when the source value changes. Between
		// changes, SmoothDamp keeps one velocity across frames.
		if (prevValue != currentValue) {
			toBarValue = currentValue / maxValue;
			// Damp time grows with the distance left. With MAX_FILL_MS at 1000, moving from 0.2 to
			// 0.7 gives 0.5 seconds.
			dampSecs = Mathf.Abs(toBarValue - uiProgressBar.value)
				* MAX_FILL_MS / 1000f;
			prevValue = currentValue;
		}

		uiProgressBar.value = Mathf.SmoothDamp(uiProgressBar.value,
											   toBarValue,
											   ref dampVelocity,
											   dampSecs);
	}

	protected abstract float getCurrentValue();
}
