/*
 * Runs the opening cutscene as timed coroutines. Start plays the cave part: a fade from black, the
 * feather falling, and the character waking and walking. Trigger objects call WhiteOut and
 * UmbrellaIn by SendMessage. The first fades to white, swaps the cave for the shore and resumes
 * walking. The second stops the character, starts wind and ends by loading the next scene. The
 * character's movement is driven by messages to its parent object.
 */
using UnityEngine;
using System.Collections;

public class OpeningAnimationPlayer : MonoBehaviour {

	public GUIScreenFader fader;

	public SkeletonAnimation mainCharacter;
	
	public Animator feather;
	
	public GameObject backgroundObject;
	
	public Transform umbrella;

	public float windInterval = 2.0f;

	public ParticleSystem featherAura;

	public float bgmVolume;
	public float sfxVolume;
	
	// wind
	private windManager winds;
	/// <summary>
	/// True during the cooldown after each gust, so Update starts at most one RandomWind at a time.
	/// </summary>
	private bool winding = false;
	private bool windEnabled = false;
	/// <summary>
	/// Cycles through 0, 1 and 2 to choose straight, bended and up gusts in turn.
	/// </summary>
	private int windCounter = 0;


	// sfx object (sometimes use)
	public GameObject wakeupEff;// 薔薇エフェクト
	
	/// <summary>
	/// Kept so OnCharacterWalk can unsubscribe the same delegate instance it was added with.
	/// </summary>
	private Spine.AnimationState.CompleteDelegate beginWalking;

	private TouchHandler tch;

	// Use this for initialization
	void Start () {
		StartCoroutine (AnimationCoroutineInTheCave ());

		feather.StopPlayback(); // animator stop
		winds = GetComponentInChildren<windManager> ();
		ConsoleLogger.Log ("is there wind? " + winds);
		
		tch = TouchManager.Instance.TouchHandlers[0];
	}

	void Update () {

		if (windEnabled && !winding) {
			StartCoroutine(RandomWind());
			return;
		}
	}

	IEnumerator AnimationCoroutineInTheCave () {

		AudioManager.Instance.FadeInBgm ("env_opening1", 2000, true, 0.5f, 0.0f);

		fader.SetColor (Color.black);
		// The fade from black begins here. The waits that follow are in scaled seconds.
		fader.FadeIn();

		yield return new WaitForSeconds (2.5f);
		featherAura.emissionRate = 2;
		yield return new WaitForSeconds (1.0f);

		feather.SetTrigger ("fall");
		
		yield return new WaitForSeconds (3.5f);
		wakeupEff.SetActive(true);

		feather.SetTrigger("fade");

		featherAura.emissionRate = 0;

		yield return new WaitForSeconds (0.5f);
		
		AudioManager.Instance.PlaySfx ("se_feather_gloss", 0.05f);

		yield return new WaitForSeconds (1.5f);

		// wakeup plays once, with wake_to_walk and a looping walk queued after it. The Complete
		// handler fires when wakeup ends and starts the parent moving.
		mainCharacter.state.SetAnimation(0, "wakeup", false);
		beginWalking = new Spine.AnimationState.CompleteDelegate(OnCharacterWalk);
		mainCharacter.state.Complete += beginWalking;

		mainCharacter.state.AddAnimation (0, "wake_to_walk", false, 0);
		mainCharacter.state.AddAnimation (0, "walk", true, 0);


		yield return new WaitForSeconds (1.0f);
		AudioManager.Instance.PlaySfx ("se_footstep_R", 1.0f);
		yield return new WaitForSeconds (1.0f);
		AudioManager.Instance.PlaySfx ("se_footstep_L", 1.0f);

		yield return new WaitForSeconds (3.0f);
		AudioManager.Instance.PlaySfx ("se_jump", 75.0f);

		yield return new WaitForSeconds (4.0f);
		AudioManager.Instance.PlaySfx ("se_footstep_L", 1.0f);
		
		yield return new WaitForSeconds (0.6f);
		AudioManager.Instance.PlaySfx ("se_footstep_R", 1.0f);
		
		yield return new WaitForSeconds (0.6f);
		AudioManager.Instance.PlaySfx ("se_footstep_L", 1.0f);
		
		yield return new WaitForSeconds (0.6f);
		AudioManager.Instance.PlaySfx ("se_footstep_R", 1.0f);
		
		yield return new WaitForSeconds (0.6f);
		AudioManager.Instance.PlaySfx ("se_footstep_L", 1.0f);
		
		yield return new WaitForSeconds (0.6f);
		AudioManager.Instance.PlaySfx ("se_footstep_R", 1.0f);
	}
	
	private void OnCharacterWalk (Spine.AnimationState sender, int track, int loopCount) {
		mainCharacter.transform.parent.gameObject.SendMessage("BeginMoving");
		// Removes itself so later completions, including each walk loop, do not send BeginMoving
		// again.
		sender.Complete -= beginWalking;
	}
	
	void WhiteOut () {
		StartCoroutine (WhiteOutCoroutine ());
	}

	IEnumerator WhiteOutCoroutine () {

		// stand is queued after the current animation rather than replacing it.
		mainCharacter.state.AddAnimation (0, "stand", true, 0);

		mainCharacter.transform.parent.gameObject.SendMessage("StopMove");

		AudioManager.Instance.FadeOutBgmInto ("env_opening2", 2000);

		fader.SetColor (Color.white);
		// FADE_MS is set before fading so the wait below matches it. Because OnTweenFinished
		// resets the tween duration from FADE_MS, this also becomes the fader's default.
		fader.FADE_MS = 1000.0f;
		fader.FadeOut (fader.FADE_MS);

		// Waits out the one-second fade so the background swap happens behind a fully white
		// screen.
		yield return new WaitForSeconds (fader.FADE_MS / 1000.0f);

		ConsoleLogger.Log ("change the scene");
		
		backgroundObject.transform.FindChild ("cave").gameObject.SetActive (false);
		backgroundObject.transform.FindChild ("shore").gameObject.SetActive (true);

		Vector3 charaPos = new Vector3 (-7.59827f, -3.34169f, 0);
		mainCharacter.transform.parent.position = charaPos;


		// StandStill clears the speed and both movement flags, ending the deceleration StopMove
		// began, before the move.
		mainCharacter.transform.parent.gameObject.SendMessage("StandStill");
		// Disables this trigger so it cannot fire again, and enables the trigger that calls
		// UmbrellaIn.
		transform.FindChild ("WhiteOutTrigger").gameObject.SetActive (false);
		transform.FindChild ("UmbrellaTrigger").gameObject.SetActive (true);

		fader.FADE_MS = 3000.0f;
		// Fades in over 3 seconds, while walking resumes after 2, before the white has fully
		// cleared.
		fader.FadeIn(fader.FADE_MS);

		yield return new WaitForSeconds (2.0f);

		mainCharacter.state.SetAnimation (0, "walk", true);
		yield return new WaitForSeconds (0.2f);
		mainCharacter.transform.parent.gameObject.SendMessage ("BeginMoving");
		yield return new WaitForSeconds (0.6f);
		AudioManager.Instance.PlaySfx ("se_footstep_R", 0.8f);
		yield return new WaitForSeconds (0.6f);
		AudioManager.Instance.PlaySfx ("se_footstep_L",0.8f);
		yield return new WaitForSeconds (0.6f);
		AudioManager.Instance.PlaySfx ("se_footstep_R", 0.8f);
		yield return new WaitForSeconds (0.6f);
		AudioManager.Instance.PlaySfx ("se_footstep_L", 0.8f);
		yield return new WaitForSeconds (0.6f);
		AudioManager.Instance.PlaySfx ("se_footstep_R", 0.8f);
		yield return new WaitForSeconds (0.6f);
		AudioManager.Instance.PlaySfx ("se_footstep_L", 0.8f);
		yield return new WaitForSeconds (0.3f);
		AudioManager.Instance.PlaySfx ("se_footstep_R", 1.0f);
	}
	
	void UmbrellaIn () {
		StartCoroutine (UmbrellaInCoroutine ());
	}
	
	IEnumerator UmbrellaInCoroutine () {

		ConsoleLogger.Log ("stop to see the umbrella");
		// From the next frame, Update starts spawning gusts.
		windEnabled = true; // start wind!
		mainCharacter.transform.parent.gameObject.SendMessage("StopMove");
		mainCharacter.state.AddAnimation(0, "stop_walking", false, 0);
		mainCharacter.state.AddAnimation(0, "gazing", true, 0);

		yield return new WaitForSeconds (0.5f);
		umbrella.gameObject.GetComponent<Animator> ().SetTrigger ("in");
		yield return new WaitForSeconds (4.0f);

		string animName = "jumpOver";

		mainCharacter.state.SetAnimation(0, "handup", false);
		mainCharacter.state.AddAnimation(0, animName, false, 0);
		mainCharacter.state.AddAnimation(0, "floating", true, 0);

		Animator glowAnimator = mainCharacter.transform.parent.FindChild ("glow").GetComponent<Animator> ();
		Animator auraAnimator = mainCharacter.transform.parent.FindChild ("aura").GetComponent<Animator> ();

		yield return new WaitForSeconds (0.6f);
		glowAnimator.SetTrigger ("appear");
		yield return new WaitForSeconds (0.3f);
		AudioManager.Instance.PlaySfx ("se_feather_gloss_soft", 0.4f);
		yield return new WaitForSeconds (2.3f);
		glowAnimator.SetTrigger ("disappear");
		yield return new WaitForSeconds (2.4f);
		AudioManager.Instance.PlaySfx ("se_jump", 1.0f);

		// Parents the character to the umbrella so it follows the umbrella's fall animation.
		mainCharacter.transform.parent.parent = umbrella; 							// 親子関係を傘設定する
		umbrella.gameObject.GetComponent<Animator> ().SetTrigger ("fall");
		auraAnimator.SetTrigger ("appear");

		yield return new WaitForSeconds(2.0f);
		fader.SetColor (Color.white);
		AudioManager.Instance.FadeOutBgm(1000);
		fader.FADE_MS = 1000.0f;
		// The scene is chosen once the white fade completes. If CameFromCutsceneButton is set, it
		// is cleared first, so it applies once, and stage select loads; otherwise the tutorial
		// loads.
		fader.FadeOut (fader.FADE_MS, () => {
			if (StageSelectCarousel.CameFromCutsceneButton) {
				StageSelectCarousel.CameFromCutsceneButton = false;
				SceneManager.Instance.LoadScene("StageSelectScene");
			} else {
				SceneManager.Instance.LoadScene("TutorialScene");
			}
		});
	}

	/// <summary>
	/// Each run spawns one gust and holds winding true for windInterval seconds, which sets the
	/// spacing between gusts.
	/// </summary>
	IEnumerator RandomWind() {
		WindType wt;
		if(windCounter == 0) {
			wt = WindType.straight;
			windCounter++;
		} else if (windCounter == 1) {
			wt = WindType.bended;
			windCounter++;
		} else {
			wt = WindType.up;
			windCounter = 0;
		}
		Vector3 wOrigin = GetRandomWindOrigin(wt);
		
		// The straight gust gets smaller values than the bended and up gusts.
		if (wt == WindType.straight) {
			// a weak wind
			winds.AddWindAt(wt, wOrigin, 0.7f, 0.6f, true);
		} else {
			winds.AddWindAt(wt, wOrigin, 0.9f, 1.0f, true);
		}
		
		// start cooltime
		winding = true;

		yield return new WaitForSeconds (windInterval);
		
		// unset cooltime
		winding = false;
	}
	
	/// <summary>
	/// Blends two screen points with random weights h and v, then converts the result to world
	/// space 5 units in front of the main camera. The integer divisions truncate first. For an up
	/// gust on an 800-wide screen with h at 0.5, x = -300*0.5 + 266*0.5 = -17. For the other two
	/// types, y = height*(1-v), spanning the full height.
	/// </summary>
	Vector3 GetRandomWindOrigin(WindType pWt) {
		// これから生成する風の初期持続位置を小画面の中でランダムに取る
		float h = Random.value;
		float v = Random.value;
		
		Vector3 gpv;
		if (pWt == WindType.up) {
			gpv = new Vector3(
				-Screen.width * 3 / 8 * h + Screen.width / 3 * (1 - h),
				Screen.height * 1 / 8 * v + Screen.height / 2 * (1 - v),
				5);
		} else if (pWt == WindType.straight) {
			gpv = new Vector3 (
				Screen.width * 3 / 8 * h + Screen.width / 3 * (1 - h),
				Screen.height * 0 / 8 * v + Screen.height * 8 / 8 * (1 - v),
				5);
		} else {
			gpv = new Vector3(
				-Screen.width * 1 / 8 * h + Screen.width / 3 * (1 - h),
				Screen.height * 0 / 8 * v + Screen.height * 8 / 8 * (1 - v),
				5);
		}
		Vector3 original = Camera.main.ScreenToWorldPoint (gpv);
		
		return original;
	}
}
