/*
 * Runs the pigeon's closing sequence once land is called. It queues land, rest and fly_away on the
 * child skeleton, then plays flap and gloss sounds and shows the feather aura. Last come a fade
 * and a load of TitleScene.
 */
using UnityEngine;
using Spine;
using System.Collections;

public class pigeonAnimationControl : MonoBehaviour {

	SkeletonAnimation pigeonSkeleton;
	public GameObject featherAura;
	public GUIScreenFader fader; 

	// Use this for initialization
	void Start () {
		// Expects a SkeletonAnimation on the first child.
		pigeonSkeleton = transform.GetChild(0).GetComponent<SkeletonAnimation>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void land(){
		StartCoroutine(landCoroutine());
	}

	IEnumerator landCoroutine(){
		pigeonSkeleton.state.AddAnimation(0, "land", false, 0);

		yield return new WaitForSeconds(2f);
		pigeonSkeleton.state.AddAnimation(0, "rest", false, 0);

		yield return new WaitForSeconds(10f);
		pigeonSkeleton.state.AddAnimation(0, "fly_away", false, 0);

		yield return new WaitForSeconds(1f);
		AudioManager.Instance.PlaySfx("se_end_birdflap_2");

		yield return new WaitForSeconds(5f);
		AudioManager.Instance.PlaySfx("se_feather_gloss");
		featherAura.SetActive(true);
		StartCoroutine(FadeToStageSelection());
	}

	IEnumerator FadeToStageSelection(){
		yield return new WaitForSeconds(5.0f);
		Color tColor = Color.white;
		// Fades to light grey, with each color channel at 0.9. Counting the waits (2 + 10 + 1 + 5
		// + 5), the 2 s fade and 1 s more, the title loads about 26 s after land.
		tColor.r = tColor.g = tColor.b = 0.9f;
		fader.SetColor(tColor);
		fader.FADE_MS = 2000f;
		fader.FadeOut(fader.FADE_MS, LoadTitle);
	}

	void LoadTitle(){
		StartCoroutine(LoadTitleCoroutine());
	}

	IEnumerator LoadTitleCoroutine(){
		yield return new WaitForSeconds(1);
		SceneManager.Instance.LoadScene("TitleScene");
	}
}
