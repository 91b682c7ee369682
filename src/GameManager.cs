/*
 * Runs a stage's state. It begins in WELCOME at Start, goes to PLAYING through StartPlaying, and
 * toggles to PAUSED with time frozen. It ends in GAME_OVER or STAGE_COMPLETE, and only PLAYING
 * counts as updatable. Completing a stage saves progress, sends KPI values, and after three
 * seconds fades out to the stage select.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	public enum State {
		WELCOME, PLAYING, PAUSED, STAGE_COMPLETE, GAME_OVER
	}

	public int STAGE_NUMBER;

	private static GameManager instance;
	public static GameManager Instance { get { return instance; } }

	private State gameState;
	public State GameState { get { return gameState; } }

	public void Awake() {
		if(!instance) instance = this;
	}

	public void Start() {
		GUIGame.Instance.Init();
		GUIGame.Instance.FadeIn();
		KPIValues.Reset();
		gameState = State.WELCOME;
	}

	public bool IsUpdatable() {
		return gameState == State.PLAYING;
	}

	public void StartPlaying() {
		gameState = State.PLAYING;
		BgManager.Instance.IsScroll = true;
	}

	public void TogglePause() {
		if(gameState == State.PLAYING) {
			gameState = State.PAUSED;
			// A time scale of 0 freezes scaled time until unpausing sets it back to 1. States
			// other than PLAYING and PAUSED ignore the toggle.
			Time.timeScale = 0f;
			GUIGame.Instance.OverlayMenus.ShowPause();
		} else if(gameState == State.PAUSED) {
			gameState = State.PLAYING;
			Time.timeScale = 1f;
			GUIGame.Instance.OverlayMenus.HidePause();
		}
	}

	public void GameOver() {
		gameState = State.GAME_OVER;
		BgManager.Instance.IsScroll = false;
		GUIGame.Instance.OverlayMenus.ShowProgressDisplay();
	}

	public void StageComplete(Vector3 endPos) {
		// Repeat calls return here, so the save, the KPI send and the fade-out each happen only
		// once.
		if(gameState == State.STAGE_COMPLETE) return;
		gameState = State.STAGE_COMPLETE;
		Character.Instance.GetComponent<CharacterMovement>().SetEndDriftPosition(endPos);

		LightsPersistence persistence = LightsPersistence.Instance;
		// ClearedStages only ever rises. Clearing stage 2 after stage 5 keeps 5.
		if(persistence.ClearedStages < STAGE_NUMBER) persistence.ClearedStages = STAGE_NUMBER;
		persistence.ResetContinueData();
		persistence.Save();

		KPIValues.ClearedStage = STAGE_NUMBER;
		KPIValues.SendValues();
		StartCoroutine(endCoroutine());
	}

	private IEnumerator endCoroutine() {
		yield return new WaitForSeconds(3f);
		GUIGame.Instance.FadeOut(() => {
			SceneManager.Instance.LoadScene("StageSelectScene");
		});
	}
}
