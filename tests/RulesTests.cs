// The game's rules: energy bounds, the hit and fall chain, pause, stage and tutorial completion, the game over menu.
using UnityEngine;
using Xunit;

public class RulesTests
{
	static LightsPersistence Saved() {
		return LightsPersistence.Instance;
	}

	static void GameOver() {
		// Forces game over just after play starts, then waits 0.6 seconds for the game-over menu.
		Play.UntilPlaying();
		GameManager.Instance.GameOver();
		Play.Wait(0.6f);
	}

	[Fact]
	public void EnergyStaysBetweenZeroAndMax() {
		Play.Load("Stage1Scene");
		EnergyManager energy = EnergyManager.Instance;
		Assert.Equal(100f, energy.Energy);
		// Energy is clamped: 100 - 150 gives 0, 0 + 30 gives 30, and 30 + 100 is capped at 100.
		energy.DecrementEnergy(150f);
		Assert.Equal(0f, energy.Energy);
		energy.IncrementEnergy(30f);
		Assert.Equal(30f, energy.Energy);
		energy.IncrementEnergy(100f);
		Assert.Equal(100f, energy.Energy);
	}

	[Fact]
	public void HitsAreIgnoredWhileHitAndTheLastOneEndsInAFallToGameOver() {
		Play.Load("Stage1Scene");
		Play.UntilPlaying();
		// Scrolling is stopped so only the moved obstacles reach the boy. Energy starts at 100 -
		// 60 = 40.
		BgManager.Instance.IsScroll = false;
		EnergyManager.Instance.DecrementEnergy(60f);
		Vector3 boy = GameObject.Find("Hanger").transform.position;
		// Dynamick half a unit right of the hanger still hits, taking 20 (40 to 20). Character and
		// hanger both show HIT, then FLOATING and IDLE after 0.6 more seconds.
		GameObject.Find("Dynamick").transform.position = boy + new Vector3(0.5f, 0f, 0f);
		Play.Wait(0.5f);
		Assert.Equal(Character.State.HIT, Character.Instance.CharacterState);
		Assert.Equal(Hanger.State.HIT, Hanger.Instance.HangerState);
		Assert.Equal(20f, EnergyManager.Instance.Energy);
		Play.Wait(0.6f);
		Assert.Equal(Character.State.FLOATING, Character.Instance.CharacterState);
		Assert.Equal(Hanger.State.IDLE, Hanger.Instance.HangerState);

		// The Branch stays on the hanger for 1.1 seconds and energy ends at exactly 0 with the boy
		// FALLING. 1.5 seconds later he is DEAD, the game is over and progress is shown.
		GameObject.Find("Branch").transform.position = GameObject.Find("Hanger").transform.position;
		Play.Wait(1.1f);
		Assert.Equal(0f, EnergyManager.Instance.Energy);
		Assert.Equal(Character.State.FALLING, Character.Instance.CharacterState);
		Play.Wait(1.5f);
		Assert.Equal(Character.State.DEAD, Character.Instance.CharacterState);
		Assert.Equal(GameManager.State.GAME_OVER, GameManager.Instance.GameState);
		Assert.True(GameObject.Find("ProgressDisplay").activeSelf);
	}

	[Fact]
	public void PauseStopsTimeOnlyWhilePlayingAndTheHiddenButtonShowsOnATap() {
		Play.Load("Stage1Scene");
		// During WELCOME, TogglePause changes nothing: the state stays WELCOME and timeScale stays
		// 1.
		GameManager.Instance.TogglePause();
		Assert.Equal(GameManager.State.WELCOME, GameManager.Instance.GameState);
		Assert.Equal(1f, Time.timeScale);

		Play.UntilPlaying();
		UISprite button = Play.Find<UISprite>("Button");
		Assert.True(button.enabled);
		// The pause button shows when play starts and is hidden after 1.5 seconds.
		Play.Wait(1.5f);
		Assert.False(button.enabled);
		Character.Instance.transform.position = new Vector3(0f, 11f, 0f);
		// One tap on the hidden button both shows it and pauses, freezing the boy in place.
		Play.Tap("Button");
		Assert.True(button.enabled);
		Assert.Equal(GameManager.State.PAUSED, GameManager.Instance.GameState);
		Assert.Equal(0f, Time.timeScale);
		Vector3 boy = Character.Instance.transform.position;
		Play.Wait(1f);
		Assert.Equal(boy, Character.Instance.transform.position);

		// Resume restores PLAYING and timeScale 1, and no object named Pause remains.
		Play.Tap("Resume");
		Assert.Equal(GameManager.State.PLAYING, GameManager.Instance.GameState);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("Pause"));
	}

	[Fact]
	public void TutorialCompletesOnceAlsoFromTheGroundsEnd() {
		Play.Load("TutorialScene");
		Play.UntilPlaying();
		// the tutorial's ground has no end sprite: its end completes the tutorial and the world goes on
		Assert.DoesNotContain("Exception", Play.Printed(delegate {
			// Ending the tutorial's ground completes the tutorial without printing an exception.
			BgManager.Instance.End();
			Play.Wait(0.1f);
		}));
		Assert.True(Saved().ClearedTutorial);
		// With the flag reset by hand, a second StageComplete leaves it false: completion acts
		// only once. The scene still goes to stage select 0.6 seconds after the first.
		Saved().ClearedTutorial = false;
		TutorialManager.Instance.StageComplete();
		Assert.False(Saved().ClearedTutorial);
		Play.Wait(0.6f);
		Assert.Equal("StageSelectScene", Application.loadedLevelName);
	}

	[Fact]
	public void StageCompleteActsOnceAndNeverLowersTheClearedStages() {
		Play.Load("Stage3Scene");
		// In stage 3 with 5 cleared, two calls log a single cleared_stage line, and ClearedStages
		// stays at 5 instead of dropping to 3. The continue data is reset as well.
		Saved().ClearedStages = 5;
		Saved().LastAchievedWaveId = 2;
		string printed = Play.Printed(delegate {
			GameManager.Instance.StageComplete(new Vector3(8f, 8f, 0f));
			GameManager.Instance.StageComplete(new Vector3(8f, 8f, 0f));
		});
		Assert.Single(printed.Split('\n'), delegate(string line) { return line.StartsWith("[analytics] cleared_stage"); });
		Assert.Equal(5, Saved().ClearedStages);
		Assert.False(Saved().IsContinue());
	}

	[Fact]
	public void RetryResetsTheContinueDataAndStartsFromTheFirstWave() {
		Play.Load("Stage1Scene");
		// Continue data set before the reload makes the stage start from wave 2, so Wave0 is
		// absent.
		Saved().LastAchievedWaveId = 2;
		Saved().LastGainItemCnt = 3;
		SceneManager.Instance.LoadScene("Stage1Scene");
		Assert.Null(GameObject.Find("Wave0(Clone)"));
		GameOver();
		// Retry zeroes the wave and item count. After 0.6 seconds the reloaded stage starts again
		// with Wave0.
		Play.Tap("Retry");
		Assert.Equal(0, Saved().LastAchievedWaveId);
		Assert.Equal(0, Saved().LastGainItemCnt);
		Play.Wait(0.6f);
		Assert.NotNull(GameObject.Find("Wave0(Clone)"));
	}

	[Fact]
	public void AdWithNoVideoLeftGoesToStageSelect() {
		Play.Load("Stage1Scene");
		Saved().ClearedTutorial = true;
		// Video is available at game over, so AdPlay is shown. With no video left, tapping it
		// closes the overlay menus and loads stage select after 0.6 seconds.
		ADCAdManager.Instance.SetVideoAvailable(true);
		GameOver();
		ADCAdManager.Instance.SetVideoAvailable(false);
		Play.Tap("AdPlay");
		Assert.Null(GameObject.Find("OverlayMenus"));
		Play.Wait(0.6f);
		Assert.Equal("StageSelectScene", Application.loadedLevelName);
	}
}
