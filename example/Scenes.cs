// The scene table: builds each scene the game loads, as Unity's scene files would.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Start(string name) {
		// The engine is reset before the first level loads, so each start begins from a fresh
		// loop.
		EngineLoop.Reset();
		Screen.SetResolution(1280, 720, false);
		// Build must be set as the scene builder before LoadLevel, because every level name, the
		// first one included, is built through it.
		Application.SceneBuilder = Build;
		Application.LoadLevel(name);
	}

	public static void Build(string name) {
		Console.WriteLine("[scene] " + name);
		int stage;
		if (name == "TitleScene") TitleScene.Build();
		else if (name == "StageSelectScene") StageSelectScene.Build();
		else if (name == "Opening") OpeningScene.Build();
		else if (name == "TutorialScene") StageScene.Build(0, true);
		else if (name.StartsWith("Stage") && name.EndsWith("Scene") && int.TryParse(name.Substring(5, name.Length - 10), out stage)) StageScene.Build(stage, false);
		else if (name == "Ending") EndingScene.Build();
		else Console.WriteLine("[scene] " + name + " has no builder: the scene is empty");
	}

	public static GameObject Child(GameObject parent, string name, float x, float y) {
		GameObject go = new GameObject(name);
		// With a parent, the position below is local to that parent. Without one, it is the world
		// position.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	// an inspector value Unity serializes from a private [SerializeField]
	public static void Set(object target, string field, object value) {
		FieldInfo info = null;
		// Walks up the base types, because a private field declared on a base class is not
		// returned by GetField on the subclass. The field must exist somewhere in the chain.
		for (Type type = target.GetType(); info == null; type = type.BaseType) {
			info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		}
		info.SetValue(target, value);
	}

	public static Camera MainCamera(float x, float y, float size) {
		GameObject go = Child(null, "Main Camera", x, y);
		// Child leaves z at 0, so the camera is moved to z = -10 to sit in front of the sprites.
		go.transform.position = new Vector3(x, y, -10f);
		// The tag is what makes Camera.main find this camera, and TouchHandler relies on
		// Camera.main to turn screen points into world points.
		go.tag = "MainCamera";
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = size;
		return camera;
	}

	public static SpriteRenderer Art(GameObject go, float width, float height) {
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		// Uses 100 pixels per unit with the pivot at the centre. A 6 by 3.4 request gives a 600 by
		// 340 texture that measures 6 by 3.4 units.
		renderer.sprite = Sprite.Create(new Texture2D((int)(width * 100f), (int)(height * 100f)), new Rect(0f, 0f, width * 100f, height * 100f), new Vector2(0.5f, 0.5f), 100f);
		return renderer;
	}

	// NGUI root at the screen centre (UI positions are pixels) with the scene's UICamera and a screen fader
	public static GameObject UIRoot(string name) {
		// The point (640, 360) is half of the 1280 by 720 resolution set in Start, which puts the
		// root at the screen centre.
		GameObject root = Child(null, name, 640f, 360f);
		root.AddComponent<UICamera>();
		GameObject go = Child(root, "Fader", 0f, 0f);
		go.AddComponent<UISprite>().color = Color.black;
		TweenAlpha tween = go.AddComponent<TweenAlpha>();
		// The tween runs alpha from 1 to 0, taking the black cover from opaque to clear, and
		// FADE_MS is set to half a second.
		tween.from = 1f;
		tween.to = 0f;
		go.AddComponent<GUIScreenFader>().FADE_MS = 500f;
		return root;
	}

	public static GUIScreenFader Fader(GameObject root) {
		// Only works on a root made by UIRoot, since it finds the child by the name "Fader".
		return root.transform.FindChild("Fader").GetComponent<GUIScreenFader>();
	}

	public static UISprite Widget(GameObject parent, string name, float x, float y) {
		return Child(parent, name, x, y).AddComponent<UISprite>();
	}

	public static void Label(GameObject parent, string name, float x, float y, string key) {
		GameObject go = Child(parent, name, x, y);
		go.AddComponent<UILabel>();
		go.AddComponent<GUIFixedLabel>().TEXT_KEY = key;
	}

	public static UIButton Button(GameObject parent, string name, float x, float y, string key, EventDelegate.Callback onClick) {
		GameObject go = Child(parent, name, x, y);
		go.AddComponent<UISprite>();
		// The collider is 200 by 80 UI pixels, the area that takes the button's taps.
		go.AddComponent<BoxCollider>().size = new Vector3(200f, 80f, 1f);
		UIButton button = go.AddComponent<UIButton>();
		EventDelegate.Add(button.onClick, onClick);
		// A null key gives a button with no label.
		if (key != null) Label(go, "Label", 0f, 0f, key);
		return button;
	}

	// a character that walks when sent BeginMoving, with a body for the scene's triggers
	public static OpeningCharacterController Walker(string name, float x, float y) {
		GameObject go = Child(null, name, x, y);
		OpeningCharacterController walker = go.AddComponent<OpeningCharacterController>();
		// The walker tops out at 1.5 units per second. It speeds up at 1.5 units per second
		// squared and slows at twice that rate.
		walker.MAX_SPEED = 1.5f;
		walker.ACC = 1.5f;
		walker.DACC = 3f;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
		return walker;
	}

	public static void Winds(windManager winds) {
		winds.straightWindPrefab = Wind("StraightWind");
		winds.bendedWindPrefab = Wind("BendedWind");
		winds.upWindPrefab = Wind("UpWind");
		winds.downWindPrefab = Wind("DownWind");
	}

	static GameObject Wind(string name) {
		GameObject wind = GameObject.CreatePrefab(name);
		wind.AddComponent<windController>();
		GameObject trail = Child(wind, "Trail", 0f, 0f);
		TrailRenderer renderer = trail.AddComponent<TrailRenderer>();
		renderer.time = 1f;
		renderer.startWidth = 1.2f;
		// The trail's Animator fires "FadeOut" 1.5 seconds into its clip, after the trail's
		// one-second lifetime.
		trail.AddComponent<Animator>().AddClipEvent(1.5f, "FadeOut");
		trail.AddComponent<windRendererControl>();
		return wind;
	}
}
