/*
 * Debug control for the global game speed: on key release it lowers Time.timeScale by 0.1, raises
 * it by 0.1, or resets it to 1, then logs the new value.
 */
using UnityEngine;

public class ChangeSpeed : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Time.timeScale = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyUp (KeyCode.Alpha0)) {
			float timeScale = Time.timeScale - 0.1f;
			// The floor of 0.1 means repeated presses never reach a paused 0. From 0.15 a press
			// would give 0.05, which is lifted to 0.1.
			if (timeScale < 0.1f)
			{
				timeScale = 0.1f;
			}
			Time.timeScale = timeScale;
			ConsoleLogger.Log ("Time scale: " + Time.timeScale);
		}

		else if (Input.GetKeyUp (KeyCode.Minus)) {
			Time.timeScale += 0.1f;
			ConsoleLogger.Log ("Time scale: " + Time.timeScale);
		}
		
		else if (Input.GetKeyUp (KeyCode.Equals))
		{
			Time.timeScale = 1.0f;
			ConsoleLogger.Log ("Time scale: " + Time.timeScale);
		}
	}
}
