// Stage{N}Scene and TutorialScene: managers, backgrounds, waves of gimmicks and feathers, winds, the character and the game GUI.
using System.Collections.Generic;
using UnityEngine;

public static class StageScene
{
	/// <summary>
	/// Looked up once, when the class is first used; every gimmick and the burst part share this
	/// layer.
	/// </summary>
	static int OBSTACLE = LayerMask.NameToLayer("Obstacle");

	/// <summary>
	/// Builds one stage or the tutorial: camera, managers, backgrounds, spawn data, winds,
	/// character, then GUI. With tutorial set it adds a TutorialManager, leaves the ground without
	/// its end sprite and gives the spawner only the four regular waves.
	/// </summary>
	public static void Build(int stage, bool tutorial) {
		Scenes.MainCamera(0f, 7f, 9f);

		Scenes.Child(null, "GameManager", 0f, 0f).AddComponent<GameManager>().STAGE_NUMBER = stage;
		// MAX_ENERGY is set to 100, against which a feather restores 10 and a large feather 30
		// (see Waves).
		Scenes.Child(null, "EnergyManager", 0f, 0f).AddComponent<EnergyManager>().MAX_ENERGY = 100f;
		if (tutorial) Scenes.Child(null, "TutorialManager", 0f, 0f).AddComponent<TutorialManager>();
		Scenes.Child(null, "BgManager", 0f, 0f).AddComponent<BgManager>().movement = 4f;
		Scenes.Child(null, "ChangeSpeed", 0f, 0f).AddComponent<ChangeSpeed>();

		Scenes.Set(Scenes.Child(null, "Front", 0f, 0f).AddComponent<BgFront>(), "spriteArray", new GameObject[] { Art("FrontA", 8f, 3f), Art("FrontB", 6f, 2f) });
		GameObject ground = Scenes.Child(null, "Ground", 0f, -1f);
		ground.layer = LayerMask.NameToLayer("Ground");
		// A 2-high box centred on an object at y = -1 spans y -2 to 0.
		ground.AddComponent<BoxCollider2D>().size = new Vector2(400f, 2f);
		BgGround bgGround = ground.AddComponent<BgGround>();
		Scenes.Set(bgGround, "startSprite", Art("GroundStart", 16f, 2f));
		Scenes.Set(bgGround, "roopSprite", Art("GroundLoop", 16f, 2f));
		// The end sprite is set only outside the tutorial, as is the end wave in Waves.
		if (!tutorial) Scenes.Set(bgGround, "endSprite", Art("GroundEnd", 16f, 2f));

		Waves(Scenes.Child(null, "GimmickSpawn", 0f, 0f).AddComponent<GimmickSpawn>(), tutorial);

		GameObject winds = Scenes.Child(null, "windManager", 0f, 0f);
		Scenes.Winds(winds.AddComponent<windManager>());
		GameObject dust = Scenes.Child(winds, "windParticle", 0f, 7f);
		dust.AddComponent<ParticleSystem>();
		dust.AddComponent<windParticles>();

		Character();
		GUI();
	}

	/// <summary>
	/// Makes a prefab rather than a scene object and gives it art of the given size.
	/// </summary>
	static GameObject Art(string name, float width, float height) {
		GameObject prefab = GameObject.CreatePrefab(name);
		Scenes.Art(prefab, width, height);
		return prefab;
	}

	/// <summary>
	/// Every regular wave is 24 wide. Its gimmicks sit at x from 6 to 22 and at y from 2 to 14, the
	/// same number set as CEILING_HEIGHT.
	/// </summary>
	static void Waves(GimmickSpawn spawn, bool tutorial) {
		GameObject feather = Feather("Feather", 10f, false);
		GameObject bigFeather = Feather("LargeFeather", 30f, true);
		spawn.itemList = new List<GimmickSpawn.Item>();
		// Two feathers per wave index, eight in all. Each index 0 to 3 gets one at (8, 7.5) and
		// one at x = 20; for index 2 that second one is the large feather at (20, 8).
		for (int i = 0; i < 4; i++) {
			spawn.itemList.Add(Item(i, 8f, 7.5f, feather));
			spawn.itemList.Add(Item(i, 20f, i == 2 ? 8f : 7.5f, i == 2 ? bigFeather : feather));
		}

		GameObject wave0 = Wave("Wave0", 24f);
		Gimmick<GimmickDynamick>(wave0, "Dynamick", 12f, 12f);
		Gimmick<GimmickBranch>(wave0, "Branch", 18f, 3f);
		Gimmick<GimmickRotate>(wave0, "Rotate", 6f, 4f);
		// Here the position goes to a Pivot child and the gimmick sits at (0, 0) under it.
		Gimmick<GimmickRepetitive>(Scenes.Child(wave0, "Pivot", 22f, 12f), "Repetitive", 0f, 0f);

		GameObject wave1 = Wave("Wave1", 24f);
		Gimmick<GimmickHoming>(wave1, "Homing", 14f, 10f);
		Scenes.Set(Gimmick<GimmickBullet>(wave1, "Bullet", 18f, 14f), "angle", 90f);
		Gimmick<GimmickCircle>(wave1, "Circle", 8f, 3.5f);
		Gimmick<GimmickZigzag>(wave1, "Zigzag", 22f, 12f);

		GameObject wave2 = Wave("Wave2", 24f);
		Gimmick<GimmickStay>(Scenes.Child(wave2, "Pivot", 6f, 11f), "Stay", 0f, 0f);
		Gimmick<GimmickExplosion>(wave2, "Explosion", 12f, 3f);
		Gimmick<GimmickVerticalPiston>(Scenes.Child(wave2, "Pivot", 18f, 12f), "VerticalPiston", 0f, 0f);
		GimmickBirst birst = Gimmick<GimmickBirst>(wave2, "Birst", 22f, 12f);
		// The burst gets its own part prefab, on the obstacle layer with a 0.5 box matching its
		// 0.5 art. It is then set to four parts at radius 1.5.
		birst.prefab = GameObject.CreatePrefab("BirstPart");
		birst.prefab.layer = OBSTACLE;
		Scenes.Art(birst.prefab, 0.5f, 0.5f);
		birst.prefab.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		Scenes.Set(birst, "partsNum", 4f);
		Scenes.Set(birst, "radius", 1.5f);

		GameObject wave3 = Wave("Wave3", 24f);
		GimmickBounds bounds = Gimmick<GimmickBounds>(wave3, "Bounds", 6f, 14f);
		// Besides the box from Gimmick, Bounds gets a Rigidbody2D, a velocity of (-1, -1) and
		// bounce 1.
		bounds.gameObject.AddComponent<Rigidbody2D>();
		Scenes.Set(bounds, "velocity", new Vector2(-1f, -1f));
		Scenes.Set(bounds, "bounce", 1f);
		Scenes.Set(Gimmick<GimmickThrowing>(wave3, "Throwing", 10f, 3f), "direction", GimmickThrowing.Direction.Left);
		Gimmick<GimmickThrowing>(wave3, "ThrowingEx", 16f, 3f).gameObject.AddComponent<GimmickThrowingEx>();
		Gimmick<GimmickCollisionDestroy>(wave3, "CollisionDestroy", 14f, 8f);
		Gimmickmoorning moorning = Gimmick<Gimmickmoorning>(wave3, "moorning", 20f, 12f);
		Scenes.Set(moorning, "up", false);
		Scenes.Set(moorning, "curveStrong", 0.1f);
		Gimmick<GimmickAnimStartRand>(wave3, "AnimStartRand", 22f, 2f).gameObject.AddComponent<Animator>();

		// The tutorial stops here with waves 0 to 3 in that order.
		if (tutorial) {
			spawn.waves = new GameObject[] { wave0, wave1, wave2, wave3 };
			return;
		}
		// The last wave is 16 wide and is flagged as the end and as having no front background. It
		// holds the landmark and an object tagged EndPosition at (8, 8).
		GameObject end = Wave("EndWave", 16f);
		Wave endWave = end.GetComponent<Wave>();
		endWave.isEnd = true;
		endWave.isNotFrontBg = true;
		Gimmick<GimmickLandmark>(end, "Landmark", 8f, 4f);
		Scenes.Child(end, "EndPosition", 8f, 8f).tag = "EndPosition";
		spawn.waves = new GameObject[] { wave0, wave1, wave2, wave3, end };
	}

	static GameObject Wave(string name, float width) {
		GameObject wave = GameObject.CreatePrefab(name);
		wave.AddComponent<Wave>().width = width;
		return wave;
	}

	/// <summary>
	/// Shared setup for every gimmick: a Scenes.Child object for kind on the obstacle layer, with 1
	/// by 1 art and a matching 1 by 1 box. It returns the added T so callers can set its fields.
	/// </summary>
	static T Gimmick<T>(GameObject parent, string kind, float x, float y) where T : Component {
		GameObject go = Scenes.Child(parent, kind, x, y);
		go.layer = OBSTACLE;
		Scenes.Art(go, 1f, 1f);
		go.AddComponent<BoxCollider2D>().size = new Vector2(1f, 1f);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Feather prefabs sit on the Item layer with 0.6 art and box; amount and large go straight to
	/// the recovery item.
	/// </summary>
	static GameObject Feather(string name, float amount, bool large) {
		GameObject feather = GameObject.CreatePrefab(name);
		feather.layer = LayerMask.NameToLayer("Item");
		Scenes.Art(feather, 0.6f, 0.6f);
		feather.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
		EnergyRecoveryItem item = feather.AddComponent<EnergyRecoveryItem>();
		item.ENERGY_RECOVER_AMOUNT = amount;
		item.LARGE_EFFECT = large;
		return feather;
	}

	static GimmickSpawn.Item Item(int wave, float x, float y, GameObject prefab) {
		GimmickSpawn.Item item = new GimmickSpawn.Item();
		item.spawnedNum = wave;
		item.pos = new Vector2(x, y);
		item.prefab = prefab;
		return item;
	}

	/// <summary>
	/// Gives the prefab the same ParticleSystem and windParticles pair as the wind dust in Build.
	/// </summary>
	static GameObject Effect(string name) {
		GameObject effect = GameObject.CreatePrefab(name);
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<windParticles>();
		return effect;
	}

	/// <summary>
	/// Builds the character at (-20, 8) with its movement values, a Sprite child holding the
	/// skeleton, energy aura and recovery effects, and the hanger.
	/// </summary>
	static void Character() {
		GameObject root = Scenes.Child(null, "Character", -20f, 8f);
		Character character = root.AddComponent<Character>();
		character.ENERGY_LOSS_PREFAB = Effect("EnergyLoss");
		character.DAMAGE_PREFAB = Effect("Damage");
		CharacterMovement m = root.AddComponent<CharacterMovement>();
		m.CEILING_HEIGHT = 14f;
		m.WIND_AREA_HEIGHT = 8f;
		m.ACCELERATION_X_FLOAT = 0.01f;
		m.DECELERATION_X_FLOAT = 0.01f;
		m.MAX_VELOCITY_X_FLOAT = 0.15f;
		m.ACCELERATION_X_DIVE = 0.005f;
		m.DECELERATION_X_DIVE = 0.01f;
		m.MAX_VELOCITY_X_DIVE = 0.08f;
		m.ACCELERATION_X_FALL = 0.005f;
		m.DECELERATION_X_FALL = 0.01f;
		m.MAX_VELOCITY_X_FALL = 0.05f;
		m.ACCELERATION_Y_WIND_BOTTOM = 0.02f;
		m.ACCELERATION_Y_WIND_TOP = 0.002f;
		m.MAX_VELOCITY_Y_WIND_BOTTOM = 0.2f;
		m.MAX_VELOCITY_Y_WIND_TOP = 0.02f;
		m.ACCELERATION_Y_DESCENT = 0.005f;
		m.MAX_VELOCITY_Y_DESCENT = 0.05f;
		m.ACCELERATION_Y_DIVE_BOTTOM = 0.005f;
		m.ACCELERATION_Y_DIVE_TOP = 0.02f;
		m.MAX_VELOCITY_Y_DIVE_BOTTOM = 0.1f;
		m.MAX_VELOCITY_Y_DIVE_TOP = 0.25f;
		m.ACCELERATION_Y_FALL = 0.01f;
		m.MAX_VELOCITY_Y_FALL = 0.2f;
		m.MAX_RESISTANCE_MS = 600f;
		m.MIN_RESISTANCE_MS = 200f;
		m.INITIAL_RESISTANCE_MODIFIER = 0.5f;
		m.CONTINUOUS_RESISTANCE_MODIFIER = 0.9f;
		// Kept so the energy indicator below can be handed it.
		CharacterInput input = root.AddComponent<CharacterInput>();
		root.AddComponent<Rigidbody2D>();

		GameObject sprite = Scenes.Child(root, "Sprite", 0f, 0f);
		CharacterSprite characterSprite = sprite.AddComponent<CharacterSprite>();
		characterSprite.BOB_DURATION_MS = 1500f;
		characterSprite.BOB_REVERT_DURATION_MS = 500f;
		sprite.AddComponent<MeshRenderer>();
		SkeletonAnimation skeleton = sprite.AddComponent<SkeletonAnimation>();
		// These two marker bones are the only ones this skeleton gets, so FindBone finds no other
		// name.
		skeleton.skeleton.Bones.Add(new Spine.Bone("umbrella_mark"));
		skeleton.skeleton.Bones.Add(new Spine.Bone("torso_mark"));

		GameObject glow = Scenes.Child(sprite, "EnergyIndicator", 0f, 0f);
		EnergyIndicator indicator = glow.AddComponent<EnergyIndicator>();
		// The indicator shares this skeleton and so sees the two bones above.
		indicator.skeletonRenderer = skeleton;
		indicator.input = input;
		GameObject umbrella = Scenes.Child(glow, "UmbrellaAura", 0f, 0f);
		indicator.trans_u = umbrella.transform;
		indicator.umbrellaAuraOpen = Scenes.Child(umbrella, "Open", 0f, 0f).AddComponent<MeshRenderer>();
		indicator.umbrellaAuraClosed = Scenes.Child(umbrella, "Closed", 0f, 0f).AddComponent<MeshRenderer>();
		GameObject torso = Scenes.Child(glow, "TorsoAura", 0f, 0f);
		indicator.trans_t = torso.transform;
		indicator.torsoRenderer = torso.AddComponent<SpriteRenderer>();

		GameObject effects = Scenes.Child(sprite, "Effects", 0f, 0f);
		// Both recovery effects are particle systems in the scene, while the loss and damage
		// effects are prefabs.
		character.SMALL_RECOVERY_EFFECT = Scenes.Child(effects, "SmallRecovery", 0f, 0f).AddComponent<ParticleSystem>();
		character.LARGE_RECOVERY_EFFECT = Scenes.Child(effects, "LargeRecovery", 0f, 0f).AddComponent<ParticleSystem>();

		// the boy under the umbrella: his box ends 0.5 below the character, so at the ground clamp (0.575) it clears the ground
		GameObject hanger = Scenes.Child(sprite, "Hanger", 0f, -0.2f);
		hanger.AddComponent<Hanger>();
		hanger.AddComponent<SkeletonAnimation>();
		hanger.AddComponent<HangerAnimation>();
		hanger.AddComponent<BoxCollider2D>().size = new Vector2(1f, 0.6f);
		hanger.AddComponent<HangerCollision>();
	}

	/// <summary>
	/// Builds the game GUI under a UI root: energy bar, pause button, input log, hint icon and
	/// overlay menus.
	/// </summary>
	static void GUI() {
		GameObject gui = Scenes.UIRoot("GUIGame");
		gui.AddComponent<GUIGame>();
		GUIGameButtons buttons = gui.AddComponent<GUIGameButtons>();

		GameObject bar = Scenes.Child(gui, "EnergyBar", -440f, 310f);
		bar.AddComponent<UISprite>();
		bar.AddComponent<GUIEnergyBar>();

		GameObject pause = Scenes.Child(gui, "PauseButton", 560f, 300f);
		GUIPauseButton pauseButton = pause.AddComponent<GUIPauseButton>();
		pauseButton.VISIBLE_MS = 3000f;
		UIButton button = Scenes.Button(pause, "Button", 0f, 0f, null, pauseButton.OnPressedPause);
		// The button fades from alpha 1 to 0 over 0.5 s, and the end of the fade calls
		// OnTweenFinished.
		TweenAlpha fade = button.gameObject.AddComponent<TweenAlpha>();
		fade.from = 1f;
		fade.to = 0f;
		fade.duration = 0.5f;
		EventDelegate.Add(fade.onFinished, pauseButton.OnTweenFinished);

		GameObject log = Scenes.Child(gui, "DebugInputLog", -500f, 0f);
		log.AddComponent<GUIDebugInputLog>().LOG_LENGTH = 5;
		Scenes.Child(log, "Label", 0f, 0f).AddComponent<UILabel>();

		GameObject hint = Scenes.Child(gui, "HintIcon", 0f, 200f);
		hint.AddComponent<UISprite>();
		hint.AddComponent<uiShowAndFade>();

		GameObject menus = Scenes.Child(gui, "OverlayMenus", 0f, 0f);
		menus.AddComponent<GUIOverlayMenus>();
		GameObject pauseMenu = Scenes.Child(menus, "Pause", 0f, 0f);
		// Pause menu, film grain and progress display are all created inactive under OverlayMenus.
		pauseMenu.SetActive(false);
		Scenes.Label(pauseMenu, "Label", 0f, 100f, "PAUSE");
		Scenes.Button(pauseMenu, "Resume", 0f, -50f, "RESUME", buttons.OnPressedResume);
		GameObject grain = Scenes.Child(menus, "FilmGrain", 0f, 0f);
		grain.SetActive(false);
		grain.AddComponent<GUIFilmGrain>();

		GameObject progress = Scenes.Child(menus, "ProgressDisplay", 0f, 0f);
		progress.SetActive(false);
		GUIProgressDisplay display = progress.AddComponent<GUIProgressDisplay>();
		GameObject overlay = Scenes.Child(progress, "OverlayBg", 0f, 0f);
		overlay.AddComponent<UITexture>();
		TweenAlpha overlayFade = overlay.AddComponent<TweenAlpha>();
		overlayFade.from = 0f;
		overlayFade.to = 1f;
		overlayFade.duration = 0.5f;
		// The overlay fades in from 0 to 1 in 0.5 s and then calls OnBgTweenFinished; the content
		// below starts hidden.
		EventDelegate.Add(overlayFade.onFinished, display.OnBgTweenFinished);
		GameObject content = Scenes.Child(progress, "Content", 0f, 0f);
		content.SetActive(false);
		Scenes.Widget(content, "BarFill", 0f, 100f).width = 600;
		// With the 600-wide bar centred on x = 0, the cursor at -300 is its left end.
		Scenes.Child(content, "Cursor", -300f, 140f);
		GameObject dots = Scenes.Child(content, "Dots", 0f, 60f);
		// Ten dots 60 apart at x = -270 + 60 i, so Dot0 is at -270 and Dot9 at 270. These are the
		// centres of ten equal slots across 600.
		for (int i = 0; i < 10; i++) {
			TweenAlpha dot = Scenes.Widget(dots, "Dot" + i, -270f + 60f * i, 0f).gameObject.AddComponent<TweenAlpha>();
			dot.from = 0f;
			dot.to = 1f;
			dot.duration = 0.3f;
		}
		Scenes.Button(content, "Retry", -220f, -150f, "RETRY", buttons.OnPressedRetry);
		Scenes.Button(content, "StageSelect", 220f, -150f, "STAGE_SELECT", buttons.OnPressedStageSelect);
		// The ad CONTINUE button starts inactive.
		Scenes.Button(content, "AdPlay", 0f, -260f, "CONTINUE", buttons.OnPressedPlayAd).gameObject.SetActive(false);
	}
}
