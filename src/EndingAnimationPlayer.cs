/*
 * Plays the scripted ending cutscene as timed coroutines that drive two Spine skeletons, a
 * gun-fire Animator, a screen fade and AudioManager sounds, with most volumes scaled by
 * volumeMultiplier. EndingAnimationCoroutine runs from Start up to the shot and a hesitate
 * animation; the completion callback of hesitate makes the homeless character walk. StopAndSearch,
 * called by another component, starts the second half: searching, walking out, a change of
 * background music, the camera animation and the credit roll. Timing comes only from
 * WaitForSeconds gaps, so moving one wait shifts every later cue.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class EndingAnimationPlayer : MonoBehaviour {

	public SkeletonAnimation homelessSkAnim;
	public SkeletonAnimation boySkAnim;
	public Animator gunFireAnimation;
	public GameObject pigeon;
	public GUIScreenFader fader; 
	public OpeningCharacterController homeless;

	Spine.AnimationState.CompleteDelegate animEvent;
	TouchHandler tch;
	int soundChannel;

	public float volumeMultiplier = 1.0f;

	// Use this for initialization
	void Start () {
		AudioManager.Instance.PreloadBgm("Title");
		StartCoroutine(EndingAnimationCoroutine());

		tch = TouchManager.Instance.TouchHandlers[0];
	}

	IEnumerator EndingAnimationCoroutine(){
		
		// The music and the 5000 ms fade from black start together, and the 5 s wait lets both run
		// before the first animation.
		AudioManager.Instance.FadeInBgm("env_ending", 5000, true, volumeMultiplier);
		fader.SetColor(Color.black);
		fader.FadeIn(5000f);

		yield return new WaitForSeconds(5f);

		// SetAnimation replaces what track 0 is playing at once. AddAnimation with delay 0 instead
		// queues the clip to start after the current one ends.
		boySkAnim.state.SetAnimation(0, "landing", false);
		
		yield return new WaitForSeconds(2f);
		AudioManager.Instance.PlaySfx("se_end_landing", volumeMultiplier);

		yield return new WaitForSeconds(1.5f);
		boySkAnim.state.AddAnimation(0, "Apple_Out", false, 0);

		yield return new WaitForSeconds(1.6f);
		// The channel returned here lets the rustling be cut off 1.4 s later instead of playing to
		// its end.
		soundChannel = AudioManager.Instance.PlaySfx("se_end_rustling", 2f*volumeMultiplier);

		yield return new WaitForSeconds(1.4f);
		AudioManager.Instance.StopSfx(soundChannel);

		yield return new WaitForSeconds(0.3f);
		AudioManager.Instance.PlaySfx("se_footstep_L", volumeMultiplier);
		yield return new WaitForSeconds(0.4f);
		AudioManager.Instance.PlaySfx("se_footstep_R", volumeMultiplier);

		yield return new WaitForSeconds(1.0f);
		homelessSkAnim.state.SetAnimation(0, "look_upon", false);

		yield return new WaitForSeconds(3f);
		homelessSkAnim.state.AddAnimation(0, "glancing", false, 0);

		yield return new WaitForSeconds(1.5f);
		AudioManager.Instance.PlaySfx("se_end_landing", 8f*volumeMultiplier);
		AudioManager.Instance.PlaySfx("se_end_apple_drop", 2f*volumeMultiplier);
		boySkAnim.state.AddAnimation(0, "Back_Off", false, 0);

		yield return new WaitForSeconds(0.5f);

		AudioManager.Instance.PlaySfx("se_end_apple_drop", volumeMultiplier);

		yield return new WaitForSeconds(0.7f);
		AudioManager.Instance.PlaySfx("se_footstep_R", volumeMultiplier);

		yield return new WaitForSeconds(1.8f);
		homelessSkAnim.state.AddAnimation(0, "step_forward", false, 0);
		yield return new WaitForSeconds(0.1f);
		boySkAnim.state.SetAnimation(0, "Back_Off_2", false);

		yield return new WaitForSeconds(0.2f);
		AudioManager.Instance.PlaySfx("se_footstep_L", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.1f);
		AudioManager.Instance.PlaySfx("se_footstep_R", 0.8f*volumeMultiplier);

		yield return new WaitForSeconds(1.7f);
		boySkAnim.state.AddAnimation(0, "Back_Off_3", false, 0);

		yield return new WaitForSeconds(0.2f);
		AudioManager.Instance.PlaySfx("se_footstep_L", 1f*volumeMultiplier);
		yield return new WaitForSeconds(0.1f);
		AudioManager.Instance.PlaySfx("se_footstep_R", 1f*volumeMultiplier);

		yield return new WaitForSeconds(2.3f);
		// Adding up the waits, Shoot starts about 25.4 s after Start. The gunshot, music stop,
		// muzzle trigger and the boy's shot clip follow 0.7 s later, at about 26.1 s.
		homelessSkAnim.state.SetAnimation(0, "Shoot", false);

		yield return new WaitForSeconds(0.7f);
		AudioManager.Instance.PlaySfx("se_end_gun_3", 1f*volumeMultiplier);
		AudioManager.Instance.StopBgm();
		gunFireAnimation.SetTrigger("fire");
		boySkAnim.state.SetAnimation(0, "shot", false);


		yield return new WaitForSeconds(1f);
		// The ambient track returns at 0.45 times the starting level, fading in over 10000 ms.
		AudioManager.Instance.FadeInBgm("env_ending", 10000, true, 0.45f* volumeMultiplier);

		yield return new WaitForSeconds(2.5f);
		homelessSkAnim.state.SetAnimation(0, "hesitate", false);
		// Subscribed just after hesitate is set, so the walk starts when a clip on this state next
		// completes; the handler then unsubscribes itself.
		animEvent = new Spine.AnimationState.CompleteDelegate(OnCharacterWalk);
		homelessSkAnim.state.Complete += animEvent; 

		yield return new WaitForSeconds(3.0f);
		// These footsteps are timed from this coroutine, not from the walk callback, so they do
		// not follow any change in the length of hesitate.
		AudioManager.Instance.PlaySfx("se_footstep_R", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		AudioManager.Instance.PlaySfx("se_footstep_L", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		AudioManager.Instance.PlaySfx("se_footstep_R", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		AudioManager.Instance.PlaySfx("se_footstep_L", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		AudioManager.Instance.PlaySfx("se_footstep_R", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		AudioManager.Instance.PlaySfx("se_footstep_L", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.4f);
		AudioManager.Instance.PlaySfx("se_footstep_R", volumeMultiplier);
	}

	public void StopAndSearch(){
		StartCoroutine(SearchCoroutine());
	}
	/// <summary>
	/// Queues a looping stand behind the current clip, then replaces it with search a second later.
	/// Later it queues a looping walk_out and sends BeginMoving to the character controller.
	/// </summary>
	IEnumerator SearchCoroutine(){
	

		yield return new WaitForSeconds(0.5f);
		homelessSkAnim.state.AddAnimation(0, "stand", true, 0);

		//homeless search
		yield return new WaitForSeconds(1f);
		homelessSkAnim.state.SetAnimation(0, "search", false);

		yield return new WaitForSeconds(1f);
		AudioManager.Instance.PlaySfx("se_end_rustling", 2f);

		yield return new WaitForSeconds(4.8f);
		AudioManager.Instance.PlaySfx("se_end_landing", 0.25f);

		yield return new WaitForSeconds(2.2f);
		homelessSkAnim.state.AddAnimation(0, "walk_out", true, 0);
		homeless.SendMessage("BeginMoving");

		yield return new WaitForSeconds(0.5f);
		AudioManager.Instance.PlaySfx("se_footstep_R", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		AudioManager.Instance.PlaySfx("se_footstep_L", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		AudioManager.Instance.PlaySfx("se_footstep_R", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		AudioManager.Instance.PlaySfx("se_footstep_L", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		AudioManager.Instance.PlaySfx("se_footstep_R", 0.8f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		// Footstep volume steps down from 0.8 to 0.4 as the character walks away.
		AudioManager.Instance.PlaySfx("se_footstep_L", 0.6f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		AudioManager.Instance.PlaySfx("se_footstep_R", 0.6f*volumeMultiplier);
		yield return new WaitForSeconds(0.6f);
		AudioManager.Instance.PlaySfx("se_footstep_L", 0.4f*volumeMultiplier);

		yield return new WaitForSeconds(8f);
		AudioManager.Instance.ChangeBgmVolume(8000, volumeMultiplier);
		AudioManager.Instance.FadeOutBgmInto("title", 3000);

		yield return new WaitForSeconds(2f);
		Camera.main.GetComponent<Animator>().enabled = true;

		yield return new WaitForSeconds(3f);
		CreditRoller.Instance.StartRolling();

		yield return new WaitForSeconds(12f);
	}

	/// <summary>
	/// Removing the delegate keeps later completions, such as each loop of walk_to, from queuing
	/// more walks and resending BeginMoving.
	/// </summary>
	void OnCharacterWalk(Spine.AnimationState sender, int track, int loopCount){
		homelessSkAnim.state.AddAnimation(0, "walk_to", true, 0);
		homeless.SendMessage("BeginMoving");

		sender.Complete -= animEvent;
	}
}
