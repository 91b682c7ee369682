/*
 * Makes a UI2DSprite flicker by setting its RGB to a random grey at random intervals of 150 to 300
 * ms, keeping its alpha. Each change alternates between a darker band and a brighter band.
 */
using UnityEngine;

public class GUIBackgroundFlicker : MonoBehaviour
{
	private const float FLICKER_MIN_MS = 150.0f;
	private const float FLICKER_MAX_MS = 300.0f;
	private const float FLICKER_DOWN_MIN = 0.92f;
	private const float FLICKER_DOWN_MAX = 0.96f;
	private const float FLICKER_UP_MIN = 0.96f;
	private const float FLICKER_UP_MAX = 1.0f;

	private UI2DSprite sprite;

	private float nextFlickerTime;

	private float flickerMs;

	private bool flickerD;

	public void Start()
	{
		sprite = GetComponent<UI2DSprite>();
		nextFlickerTime = Random.Range(FLICKER_MIN_MS, FLICKER_MAX_MS);
	}

	public void Update()
	{
		// Elapsed time builds up in milliseconds from SceneManager.DtMs. Once it passes the drawn
		// threshold, a new grey is applied and the timer restarts from zero.
		flickerMs += SceneManager.DtMs;
		if (flickerMs > nextFlickerTime) {
			// flickerD starts false, so the first change uses the brighter 0.96–1.0 band and later
			// changes alternate with 0.92–0.96.
			var flick = flickerD ?
				Random.Range(FLICKER_DOWN_MIN, FLICKER_DOWN_MAX) : // NOTE magic
				Random.Range(FLICKER_UP_MIN, FLICKER_UP_MAX);

			var changedColor = new Color(flick, flick, flick, sprite.color.a);
			sprite.color = changedColor;
			
			nextFlickerTime = Random.Range(FLICKER_MIN_MS, FLICKER_MAX_MS);
			flickerMs = 0.0f;
			flickerD = !flickerD;
		}
	}
}
