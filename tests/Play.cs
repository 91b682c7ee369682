// Plays the game as a person would: loads a scene with the example's builders, touches, keys and time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share singletons, PlayerPrefs and Console, so the assembly attribute above makes them
/// run one at a time.
/// </summary>
public static class Play
{
	public static void Load(string scene) {
		Load(scene, -1);
	}

	// with the tutorial and stages up to clearedStages already cleared (-1: nothing cleared)
	public static void Load(string scene, int clearedStages) {
		// Saved progress from an earlier test would otherwise change which scene content and menus
		// appear.
		PlayerPrefs.DeleteAll();
		if (clearedStages >= 0) {
			LightsPersistence.Instance.ClearedTutorial = true;
			LightsPersistence.Instance.ClearedStages = clearedStages;
		}
		ADCAdManager.Instance.SetVideoAvailable(false);
		// A static flag outlives the scene, so it is cleared here for every test.
		StageSelectCarousel.CameFromCutsceneButton = false;
		Scenes.Start(scene);
		// One frame so Awake and Start have run before the test looks at the scene.
		EngineLoop.Frame();
	}

	public static void Wait(float seconds) {
		EngineLoop.Run(seconds);
	}

	public static void Down(float x, float y) {
		Input.SetTouch(0, TouchPhase.Began, new Vector2(x, y));
		EngineLoop.Frame();
	}

	public static void Move(float x, float y) {
		Input.SetTouch(0, TouchPhase.Moved, new Vector2(x, y));
		EngineLoop.Frame();
	}

	public static void Up(float x, float y) {
		Input.SetTouch(0, TouchPhase.Ended, new Vector2(x, y));
		EngineLoop.Frame();
		EngineLoop.Frame();
	}

	public static void Tap(float x, float y) {
		Down(x, y);
		Up(x, y);
	}

	// taps a UI object (screen pixels) or a world object (through the main camera)
	public static void Tap(string name) {
		Transform t = GameObject.Find(name).transform;
		Vector3 p = t.GetComponent<BoxCollider>() ? t.position : Camera.main.WorldToScreenPoint(t.position);
		Tap(p.x, p.y);
	}

	public static void Key(KeyCode key) {
		Input.SetKey(key, true);
		EngineLoop.Frame();
		// The key is down for exactly one frame, so a key-down check fires once.
		Input.SetKey(key, false);
		EngineLoop.Frame();
	}

	public static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	// waits until the character has entered from the left and the world scrolls
	public static void UntilPlaying() {
		// Capped at 600 frames so a stage that never leaves WELCOME fails its asserts instead of
		// hanging.
		for (int i = 0; i < 600 && GameManager.Instance.GameState == GameManager.State.WELCOME; i++) EngineLoop.Frame();
	}

	// the stage in play (continued from a wave when wave > 0) with the world held still; the boy floats at x 0
	public static void Fly(int wave) {
		Load("Stage1Scene");
		if (wave > 0) {
			LightsPersistence.Instance.LastAchievedWaveId = wave;
			SceneManager.Instance.LoadScene("Stage1Scene");
		}
		UntilPlaying();
		// Stops the scroll so no obstacles reach the boy during the flight tests.
		BgManager.Instance.IsScroll = false;
	}

	public static string Printed(Action action) {
		TextWriter was = Console.Out;
		StringWriter text = new StringWriter();
		Console.SetOut(text);
		try {
			action();
		}
		finally {
			// Restored in finally so a throwing action does not leave the console captured for
			// later tests.
			Console.SetOut(was);
		}
		return text.ToString();
	}
}
