/*
 * Energy bar sprite whose fill follows EnergyManager's energy as a fraction of MAX_ENERGY. It
 * eases toward each new value with SmoothDamp instead of jumping.
 */
using UnityEngine;

public class GUIEnergyBar : MonoBehaviour
{
	public float  MAX_FILL_MS       = 1000.0f;          // エネルギーが100%減る(1.0)ときのミリ秒
	
	private UISprite sprite;
	
	private float maxValue;
	private float prevValue;		// エネルギーの前回値
	
	private bool initialized = false;				// Start()が呼ばれているか

	// Smooth Dampに関する
	private float toValue;		// 目標値
	private float dampSecs;
	private float dampVelocity;


	public void Start()
	{
		sprite = GetComponent<UISprite> ();

		toValue = sprite.fillAmount;
		
		maxValue = EnergyManager.Instance.MAX_ENERGY;
		prevValue = EnergyManager.Instance.Energy;
		
		// When energy starts full, the sprite's authored fill is kept; otherwise the bar snaps to
		// the current ratio without easing.
		if (maxValue != prevValue) {
			toValue = prevValue / maxValue;
			sprite.fillAmount = toValue;
		}
		
		initialized = true;
	}
	
	public void Update()
	{
		if (!initialized) {
			return;
		}
		
		updateValue();
	}
	private void updateValue()
	{
		float nowValue = EnergyManager.Instance.Energy;
		
		if (prevValue != nowValue) {
			toValue = nowValue / this.maxValue;
			// Damp time scales with the fill gap: dropping from 1.0 to 0.5 with MAX_FILL_MS 1000
			// gives 0.5 seconds.
			dampSecs = Mathf.Abs(toValue - sprite.fillAmount) * MAX_FILL_MS / 1000.0f;
			prevValue = nowValue;
		}

		sprite.fillAmount = Mathf.SmoothDamp (sprite.fillAmount, toValue, ref dampVelocity, dampSecs);
	}
}
