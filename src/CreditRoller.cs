/*
 * Shows credit sprites one at a time through a chain of coroutines. FadeInNextCredit activates the
 * next credit and hides the previous one, FadeInCredit ramps the alpha of all its child sprites to
 * 1, and DisplayCredit holds for lastTime. FadeOutCredit then ramps the alpha back to 0 and starts
 * the next credit. After the last credit its colliders are disabled and the pigeon is shown.
 * creditIndex is shared by every step, so each coroutine works on the credit that is current when
 * it starts.
 */
using UnityEngine;
using System.Collections;

public class CreditRoller : MonoBehaviour {

	public GameObject pigeon;
	public GUIScreenFader fader; 
	public SpriteRenderer[] credits = new SpriteRenderer[9];
	public float fadeInTime = 1.0f;
	public float fadeoutTime = 1.0f;
	public float lastTime = 5.0f;

	int creditIndex = -1;

	static CreditRoller instance;

	public static CreditRoller Instance {
		get{ 
			return instance;
		}
	}

	// Use this for initialization
	void Start () {
		// singleton
		if(!instance){
			instance = this;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void StartRolling(){
		creditIndex = -1;
		FadeInNextCredit();
	}

	void FadeInNextCredit(){
		creditIndex++;
		if(creditIndex == credits.Length){
		}else if(creditIndex == 0){
			Debug.Log("credit start");
			credits[creditIndex].gameObject.SetActive(true);
			StartCoroutine(FadeInCredit(fadeInTime));
		}else{
			credits[creditIndex-1].gameObject.SetActive(false);
			credits[creditIndex].gameObject.SetActive(true);
			StartCoroutine(FadeInCredit(fadeInTime));
		}
	}

	IEnumerator DisplayCredit(float lastTime){
		yield return new WaitForSeconds(lastTime);
		StartCoroutine(FadeOutCredit(fadeoutTime));
	}

	IEnumerator FadeInCredit(float fiTime){
		int i = 0;
		float rate;
		Color spriteColor = Color.white;
		spriteColor.a = 0.0f;
		SpriteRenderer[] crdt = credits[creditIndex].gameObject.GetComponentsInChildren<SpriteRenderer>();
		while(spriteColor.a < 1.0f){
			Debug.Log("came to fade in" + spriteColor.a);
			// Alpha rises by deltaTime / fiTime each frame. With fiTime 1 at 60 fps that is about
			// 0.0167 a frame, so reaching 1 takes about a second; the clamp keeps it from passing
			// 1.
			rate = 1.0f/fiTime * Time.deltaTime;
			spriteColor.a += rate;
			spriteColor.a = (spriteColor.a > 1.0f)? 1.0f : spriteColor.a;
			foreach(SpriteRenderer spt in crdt){
				spt.color = spriteColor;
			}
			yield return null;
		}
		// With the default times each credit takes about 1 + 5 + 1 = 7 seconds.
		StartCoroutine(DisplayCredit(lastTime));
	}

	IEnumerator FadeOutCredit(float foTime){
		int i = 0;
		float rate;
		Color spriteColor = Color.white;
		SpriteRenderer[] crdt = credits[creditIndex].gameObject.GetComponentsInChildren<SpriteRenderer>();
		while(spriteColor.a > 0.0f){
			rate = 1.0f/foTime * Time.deltaTime;
			spriteColor.a -= rate;
			spriteColor.a = (spriteColor.a > 0.0f)? spriteColor.a : 0.0f;
			foreach(SpriteRenderer spt in crdt){
				spt.color = spriteColor;
			}
			yield return null;
		}

		if(creditIndex == (credits.Length-1)){
			Collider[] cldrs = credits[creditIndex].GetComponentsInChildren<Collider>();
			foreach(Collider cldr in cldrs){
				cldr.enabled = false;
			}
			StartCoroutine(SetToPigeonAnimation());
		}else{
			FadeInNextCredit();
		}
	}

	IEnumerator SetToPigeonAnimation(){
		yield return new WaitForSeconds(4.0f);
		pigeon.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		AudioManager.Instance.PlaySfx("se_end_birdflap_1");

	}

	IEnumerator FadeToStageSelection(){
		yield return new WaitForSeconds(5.0f);
		fader.SetColor(Color.black);
		fader.FADE_MS = 2000f;
		// Fades to black over 2000 ms and loads StageSelectScene when the fade completes.
		fader.FadeOut(fader.FADE_MS, delegate {
			SceneManager.Instance.LoadScene("StageSelectScene");
		});
	}
}
