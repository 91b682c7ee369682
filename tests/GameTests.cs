// The game played scene by scene as the example builds them: each thing it does, from the title to the ending.
using UnityEngine;
using Xunit;

public class GameTests
{
	static Transform CharacterTransform() {
		// Finds the object named Character in the scene loaded at the time of the call.
		return GameObject.Find("Character").transform;
	}

	// puts an obstacle on the boy until his energy is gone, then moves it away: he falls and the ground ends the game
	static void HitToDeath(string obstacle) {
		Transform hanger = GameObject.Find("Hanger").transform;
		Transform gimmick = GameObject.Find(obstacle).transform;
		// The 1200-frame cap bounds the loop if GAME_OVER never comes. The loop stops on the first
		// frame the game is over.
		for (int i = 0; i < 1200 && GameManager.Instance.GameState != GameManager.State.GAME_OVER; i++) {
			// While energy remains, the obstacle sits on the hanger so each frame can hit again.
			// At zero energy it goes to y 100, out of reach, so nothing holds the falling boy.
			gimmick.position = EnergyManager.Instance.Energy > 0f ? hanger.position : new Vector3(0f, 100f, 0f);
			EngineLoop.Frame();
		}
	}

	[Fact]
	public void TitleFadesInWithMusicAndATapGoesToStageSelect() {
		Play.Load("TitleScene");
		// One second after loading, the title clip plays and no object named Fader is left.
		Play.Wait(1f);
		AudioSource bgm = GameObject.Find("AudioManager").GetComponent<AudioSource>();
		Assert.Equal("Title", bgm.clip.name);
		Assert.True(bgm.isPlaying);
		Assert.Null(GameObject.Find("Fader"));

		string printed = Play.Printed(delegate {
			Play.Tap(640f, 360f);
			Play.Tap(640f, 360f);
			Play.Wait(1f);
		});
		// Two taps in a row give exactly one scene-change sound, so the second tap during the
		// transition does nothing.
		Assert.Single(printed.Split('\n'), delegate(string line) { return line == "[sound] UISceneChange"; });
		Assert.Equal("StageSelectScene", Application.loadedLevelName);
	}

	[Fact]
	public void TitleBackKeyAsksToQuit() {
		Play.Load("TitleScene");
		Play.Wait(1f);
		// Escape prints the quit prompt. Answering no keeps the title running without quitting;
		// answering yes quits at once.
		Assert.Contains("Quit game?", Play.Printed(delegate { Play.Key(KeyCode.Escape); }));
		AndroidNativeDialog.Instance.Answer(false);
		Play.Wait(0.5f);
		Assert.False(Application.HasQuit);
		Assert.Equal("TitleScene", Application.loadedLevelName);

		Play.Key(KeyCode.Escape);
		AndroidNativeDialog.Instance.Answer(true);
		Assert.True(Application.HasQuit);
	}

	[Fact]
	public void StageSelectShowsCardsByProgressAndPlaysTheFocusedOne() {
		// With stages up to 2 cleared, 12 cards exist. Card 3 shows its plain sprite and card 4
		// the _GR one. An unfocused card is scaled to 0.7 under a fully opaque filter, and the
		// background is tinted.
		Play.Load("StageSelectScene", 2);
		Play.Wait(1f);
		StageSelectItem[] cards = Object.FindObjectsOfType<StageSelectItem>();
		Assert.Equal(12, cards.Length);
		Assert.Equal("StageSelect_3", cards[3].GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("StageSelect_4_GR", cards[4].GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(81, cards[0].GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(0.7f, cards[3].transform.localScale.x, 3);
		Assert.Equal(1f, cards[3].transform.FindChild("UnfocusedFilter").GetComponent<SpriteRenderer>().color.a, 3);
		Assert.NotEqual(1f, Play.Find<UI2DSprite>("Background").color.r);

		Transform cursor = GameObject.Find("Cursor").transform;
		float cursorX = cursor.localPosition.x;
		// A 200-pixel drag to the left moves focus to the next card. After a second, card 1 is
		// centred at x 0 and the cursor has moved right.
		Play.Down(800f, 360f);
		Play.Move(600f, 360f);
		Play.Up(600f, 360f);
		Play.Wait(1f);
		Assert.Equal(0f, cards[1].transform.position.x, 2);
		Assert.True(cursor.localPosition.x > cursorX);

		// A tap at the screen centre plays the focused card, here card 1, so Stage1Scene loads.
		Play.Tap(640f, 360f);
		Play.Wait(1f);
		Assert.Equal("Stage1Scene", Application.loadedLevelName);
	}

	[Fact]
	public void CutsceneButtonLoadsTheStagesCutsceneAndRemembersTheStage() {
		Play.Load("StageSelectScene", 3);
		Play.Wait(1f);
		// With 3 stages cleared, three left swipes focus card 3. The tap at world y -2.3, turned
		// into screen pixels, presses its cutscene button.
		for (int i = 0; i < 3; i++) {
			Play.Down(800f, 360f);
			Play.Move(600f, 360f);
			Play.Up(600f, 360f);
			Play.Wait(0.5f);
		}
		Play.Tap(640f, Camera.main.WorldToScreenPoint(new Vector3(0f, -2.3f, 0f)).y);
		Play.Wait(1f);
		Assert.Equal("Cutscene3Scene", Application.loadedLevelName);
		Assert.Equal(3, LightsPersistence.Instance.LastPlayedStage);
	}

	[Fact]
	public void OpeningRunsByItselfIntoTheTutorial() {
		Play.Load("Opening");
		// The opening needs no input: after 20 seconds the shore is shown, and by 40 seconds the
		// tutorial has loaded.
		Play.Wait(20f);
		Assert.True(GameObject.Find("shore").activeSelf);
		Play.Wait(20f);
		Assert.Equal("TutorialScene", Application.loadedLevelName);
	}

	[Fact]
	public void FlightEntersFloatsDivesAndDriftsWithTheSwipe() {
		Play.Load("Stage1Scene");
		Transform character = CharacterTransform();
		Play.UntilPlaying();
		// Entering from the left, he has reached x 0 or beyond when play starts. Three seconds
		// later he floats at y 8, to one decimal.
		Assert.True(character.position.x >= 0f);
		Play.Wait(3f);
		Assert.Equal(8f, character.position.y, 1);

		// Holding for half a second dives him below 7. Four seconds after letting go he is back at
		// 8.
		Play.Down(900f, 360f);
		Play.Wait(0.5f);
		Assert.True(character.position.y < 7f);
		Play.Up(900f, 360f);
		Play.Wait(4f);
		Assert.Equal(8f, character.position.y, 1);

		// A 200-pixel swipe to the right drifts him right and leaves at least one wind object in
		// the scene.
		float x = character.position.x;
		Play.Down(600f, 360f);
		Play.Move(700f, 360f);
		Play.Move(800f, 360f);
		Play.Wait(0.1f);
		Play.Up(800f, 360f);
		Assert.True(character.position.x > x);
		Assert.NotEmpty(Object.FindObjectsOfType<windController>());
	}

	[Fact]
	public void WorldScrollsSpawnsWavesAndSwitchesCollidersOnScreen() {
		Play.Load("Stage1Scene");
		Play.UntilPlaying();
		Transform front = GameObject.Find("Front").transform.GetChild(0);
		float frontX = front.position.x;
		Transform wave0 = GameObject.Find("Wave0(Clone)").transform;
		// At the start Wave2 is not spawned yet, and Wave1's Homing collider is off.
		Assert.Null(GameObject.Find("Wave2(Clone)"));
		Assert.False(GameObject.Find("Wave1(Clone)").transform.FindChild("Homing").GetComponent<Collider2D>().enabled);
		Play.Wait(6f);
		Assert.True(front.position.x < frontX);
		// Rounded to whole units, Wave0 minus 16 is -24, so Wave0 has scrolled to about x -8
		// within six seconds.
		Assert.Equal(-24f, wave0.position.x - 16f, 0);
		Assert.NotNull(GameObject.Find("Wave2(Clone)"));
		Assert.True(wave0.FindChild("Dynamick").localPosition.x < 12f);
		Play.Wait(4f);
		// Ten seconds in, Wave1 is on screen and its Homing collider is enabled.
		Assert.True(GameObject.Find("Wave1(Clone)").transform.FindChild("Homing").GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void FeathersAddEnergyObstaclesHitAndNoEnergyEndsTheGame() {
		Play.Load("Stage1Scene");
		Play.UntilPlaying();
		Transform hanger = GameObject.Find("Hanger").transform;
		// Dynamick on the hanger is a hit: energy drops from 100 to 80 and the state is HIT, back
		// to FLOATING after a second.
		GameObject.Find("Dynamick").transform.position = hanger.position;
		Play.Wait(0.2f);
		Assert.Equal(Character.State.HIT, Character.Instance.CharacterState);
		Assert.Equal(80f, EnergyManager.Instance.Energy);
		Play.Wait(1f);
		Assert.Equal(Character.State.FLOATING, Character.Instance.CharacterState);

		GameObject feather = GameObject.Find("Feather(Clone)");
		// The feather adds 10 (80 to 90) and is destroyed, so its bool test is false. The bar then
		// fills to 0.9, which is 90 of 100.
		feather.transform.position = hanger.position;
		Play.Wait(0.2f);
		Assert.Equal(90f, EnergyManager.Instance.Energy);
		Assert.False(feather);
		Play.Wait(1f);
		Assert.Equal(0.9f, GameObject.Find("EnergyBar").GetComponent<UISprite>().fillAmount, 2);

		// After the fatal hits, three seconds bring up the progress display with a non-empty bar.
		HitToDeath("Dynamick");
		Assert.Equal(Character.State.DEAD, Character.Instance.CharacterState);
		Play.Wait(3f);
		Assert.True(GameObject.Find("ProgressDisplay").activeSelf);
		Assert.True(Play.Find<UISprite>("BarFill").fillAmount > 0f);
	}

	[Fact]
	public void ContinueAfterAnAdReplaysFromTheLastWave() {
		Play.Load("Stage1Scene", 0);
		Play.UntilPlaying();
		// Six seconds of play pass at least one wave before the death. The ad button appears only
		// once video is available; after the tap, the stage restarts from that wave, so Wave0 is
		// never spawned.
		Play.Wait(6f);
		HitToDeath("Homing");
		Play.Wait(3f);
		Assert.Null(GameObject.Find("AdPlay"));
		ADCAdManager.Instance.SetVideoAvailable(true);
		Play.Wait(0.1f);
		Play.Tap("AdPlay");
		Play.Wait(1f);
		int wave = LightsPersistence.Instance.LastAchievedWaveId;
		Assert.True(wave > 0);
		Assert.Equal("Stage1Scene", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Wave0(Clone)"));
		Assert.NotNull(GameObject.Find("Wave" + wave + "(Clone)"));
	}

	[Fact]
	public void PauseButtonPausesResumeResumesAndTheButtonFades() {
		Play.Load("Stage1Scene");
		Play.UntilPlaying();
		Play.Wait(2f);
		// The pause tap stops time: timeScale is 0 and the character holds his position through a
		// second of waiting.
		Play.Tap("Button");
		Assert.Equal(GameManager.State.PAUSED, GameManager.Instance.GameState);
		Assert.Equal(0f, Time.timeScale);
		Vector3 paused = CharacterTransform().position;
		Play.Wait(1f);
		Assert.Equal(paused, CharacterTransform().position);

		Play.Tap("Resume");
		Assert.Equal(GameManager.State.PLAYING, GameManager.Instance.GameState);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("Pause"));
		// After resuming, four seconds hide the pause button.
		Play.Wait(4f);
		Assert.False(Play.Find<UISprite>("Button").enabled);
		// the umbrella's bob, cut off by the pause, starts again
		Transform sprite = CharacterTransform().FindChild("Sprite");
		float bob = sprite.localPosition.y;
		Play.Wait(0.5f);
		Assert.NotEqual(bob, sprite.localPosition.y);
	}

	[Fact]
	public void TheEndWaveCompletesTheStageSavesAndSendsTheEvent() {
		Play.Load("Stage1Scene", 0);
		// With nothing cleared, 45 seconds reach the end wave. Clearing stage 1 raises
		// ClearedStages to 1, logs the event and returns to stage select.
		string printed = Play.Printed(delegate { Play.Wait(45f); });
		Assert.Equal("StageSelectScene", Application.loadedLevelName);
		Assert.Equal(1, LightsPersistence.Instance.ClearedStages);
		Assert.Contains("[analytics] cleared_stage cleared_stage=1_cleared", printed);
	}

	[Fact]
	public void CompletingTheTutorialRecordsItAndGoesToStageSelect() {
		Play.Load("TutorialScene");
		// The tutorial runs to its end unaided within 40 seconds and records that it was cleared.
		Play.Wait(40f);
		Assert.Equal("StageSelectScene", Application.loadedLevelName);
		Assert.True(LightsPersistence.Instance.ClearedTutorial);
	}

	[Fact]
	public void EndingRollsTheCreditsLandsThePigeonAndFadesToTheTitle() {
		Play.Load("Ending");
		// The ending prints the credit start and the pigeon's flap sound, then reaches the title
		// within 110 seconds.
		string printed = Play.Printed(delegate { Play.Wait(110f); });
		Assert.Contains("credit start", printed);
		Assert.Contains("[sound] se_end_birdflap_2", printed);
		Assert.Equal("TitleScene", Application.loadedLevelName);
	}

	[Fact]
	public void FixedLabelShowsTheTextOfItsKey() {
		Play.Load("TitleScene");
		Assert.Equal("タップしてスタート", Play.Find<UILabel>("TapLabel").text);
	}

	[Fact]
	public void DebugKeysChangeTheTimeScaleAndTheInputLogShowsAHold() {
		Play.Load("Stage1Scene");
		// Alpha0 lowers timeScale from 1 to 0.9, each Minus raises it by 0.1 (0.9 to 1.1), and
		// Equals resets it to 1.
		Play.Key(KeyCode.Alpha0);
		Assert.Equal(0.9f, Time.timeScale, 3);
		Play.Key(KeyCode.Minus);
		Play.Key(KeyCode.Minus);
		Assert.Equal(1.1f, Time.timeScale, 3);
		Play.Key(KeyCode.Equals);
		Assert.Equal(1f, Time.timeScale);

		Play.Down(900f, 360f);
		Play.Wait(0.5f);
		// After half a second of holding, the input log shows touch 0 in the HOLDING phase.
		Assert.Equal("0: HOLDING", Play.Find<UILabel>("Label").text);
	}

	[Fact]
	public void LevelEditSwitchesBetweenWaveAndStageEditing() {
		// This builds the objects by hand, with no scene, after resetting the engine loop. Wave
		// editing hides the Stage's Wave child, names it and sets width 25; stage editing shows it
		// again with width 0.
		EngineLoop.Reset();
		GameObject wave = new GameObject("Wave");
		wave.transform.parent = new GameObject("Stage").transform;
		LevelEditManager editor = new GameObject("LevelEditManager").AddComponent<LevelEditManager>();
		editor.type = LevelEditManager.EditType.Wave;
		editor.ChangeEditType();
		Assert.False(wave.activeSelf);
		Assert.Equal("Wave", editor.WaveName);
		Assert.Equal(25f, editor.width);

		editor.type = LevelEditManager.EditType.Stage;
		editor.ChangeEditType();
		Assert.True(wave.activeSelf);
		Assert.Equal(0f, editor.width);
	}

	[Fact]
	public void IconShowsHoldsAndFadesAndWindsFadeAway() {
		Play.Load("Stage1Scene");
		UISprite icon = Play.Find<UISprite>("HintIcon");
		// The clone of the icon fades on its own in step with the original. Alpha is 0.6 at 0.6
		// seconds, still 0.6 at 1.4 seconds, and 0 by 3.4 seconds.
		UISprite other = ((GameObject)Object.Instantiate(icon.gameObject)).GetComponent<UISprite>();
		EngineLoop.Frame();
		icon.GetComponent<uiShowAndFade>().FadeInIcon();
		other.GetComponent<uiShowAndFade>().FadeInIcon();
		Play.Wait(0.6f);
		Assert.Equal(0.6f, icon.color.a, 2);
		Assert.Equal(0.6f, other.color.a, 2);
		Play.Wait(0.8f);
		Assert.Equal(0.6f, icon.color.a, 2);
		Play.Wait(2f);
		Assert.Equal(0f, icon.color.a, 2);

		// A wind that is told to fade is destroyed within one second.
		windManager.Instance.AddWindAt(WindType.straight, Vector3.zero, 1f, 1f, true);
		windController wind = Object.FindObjectsOfType<windController>()[0];
		wind.FadeWind();
		Play.Wait(1f);
		Assert.False(wind);
	}

	[Fact]
	public void RenderingLayersRandomAnimStartAndDestroyOnContact() {
		Play.Load("Stage1Scene");
		GameObject art = new GameObject("Art");
		SpriteRenderer sprite = art.AddComponent<SpriteRenderer>();
		// SetRenderingLayer puts the sprite on layer wind with order 3 on the first frame. The
		// every-frame version picks up a later change of layerNum, to 6, on the next frame.
		SetRenderingLayer layer = art.AddComponent<SetRenderingLayer>();
		layer.sortingLayerName = "wind";
		layer.layerNum = 3;
		SetRenderingLayerEveryFrame everyFrame = new GameObject("Trail").AddComponent<SetRenderingLayerEveryFrame>();
		everyFrame.gameObject.AddComponent<TrailRenderer>();
		everyFrame.sortingLayerName = "front";
		everyFrame.layerNum = 5;
		EngineLoop.Frame();
		Assert.Equal("wind", sprite.sortingLayerName);
		Assert.Equal(3, sprite.sortingOrder);
		everyFrame.layerNum = 6;
		EngineLoop.Frame();
		Assert.Equal(6, everyFrame.GetComponent<TrailRenderer>().sortingOrder);

		Play.UntilPlaying();
		// Eleven seconds into play, the random starter has fired the start trigger.
		// CollisionDestroy is destroyed on touching the hanger.
		Play.Wait(11f);
		Assert.Equal("start", GameObject.Find("AnimStartRand").GetComponent<Animator>().Triggers[0]);
		GameObject breakable = GameObject.Find("CollisionDestroy");
		breakable.transform.position = GameObject.Find("Hanger").transform.position;
		Play.Wait(0.3f);
		Assert.False(breakable);
	}
}
