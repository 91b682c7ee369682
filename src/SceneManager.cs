/*
 * Holds frame-time and screen helpers plus scene loading. DtMs is the last frame in milliseconds.
 * FrameDelayRate counts that frame in 60 fps frames, so a 1/30 s frame gives 2.
 */
using UnityEngine;

public sealed class SceneManager
{
	private static SceneManager instance = new SceneManager();

	public static SceneManager Instance {
		get { return instance; }
	}

	public static float DtMs {
		get { return Time.deltaTime * 1000f; }
	}

	public static float FrameDelayRate {
		get { return Time.deltaTime * 60f; }
	}

	public static float ScreenAspectRatio {
		get { return (float)Screen.width / Screen.height; }
	}

	public void LoadScene(string sceneName) {
		Application.LoadLevel(sceneName);
	}
}
