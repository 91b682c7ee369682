/*
 * Shows stage progress as a filling bar, a moving cursor and a row of dots. Init caches the
 * children and must run first. Show activates the display, plays the background tween and stores
 * the progress ratio. OnBgTweenFinished then reveals the content and starts fillCoroutine, which
 * fills the bar from 0 to that ratio over a time proportional to it.
 */
using UnityEngine;
using System.Collections;

public class GUIProgressDisplay : MonoBehaviour
{
	private const float MAX_FILL_MS = 3200;
	private GameObject content;
	private UITexture overlayBg;
	private UISprite barFill;
	private Transform cursor;
	private UISprite[] dots;

	private float barWidth;
	private float progressRate;

	public void Init() {
		content = transform.FindChild("Content").gameObject;
		overlayBg = transform.FindChild("OverlayBg").GetComponent<UITexture>();
		barFill = content.transform.FindChild("BarFill").GetComponent<UISprite>();
		cursor = content.transform.FindChild("Cursor");

		barWidth = barFill.width;

		Vector3 startPos = cursor.localPosition;
		// The cursor starts at the bar's left edge, half the bar width left of centre.
		startPos.x = -barWidth / 2;
		cursor.localPosition = startPos;

		Transform dotParent = content.transform.FindChild("Dots");
		dots = new UISprite[GimmickSpawn.STAGE_RATE_DIVISIONS];
		for (int ii = 0; ii < GimmickSpawn.STAGE_RATE_DIVISIONS; ++ii) {
			UISprite dot = dotParent.FindChild("Dot" + ii).GetComponent<UISprite>();

			// The integer Random.Range excludes its upper bound, so each dot shifts by -5 to 5.
			// Top and bottom anchors move together, so the dot keeps its height.
			int offset = Random.Range(-5, 6);
			dot.bottomAnchor.absolute += offset;
			dot.topAnchor.absolute += offset;
			dot.ResetAnchors();

			dots[ii] = dot;
		}
	}

    public void Update()
    {
        if (LightsPersistence.Instance.ClearedTutorial
            && ADCAdManager.Instance.CanShowAdVideo())
        {
            // Checked every frame, so the ad button appears as soon as the tutorial is cleared and
            // an ad is available. Nothing here hides it again.
            transform.FindChild("Content").FindChild("AdPlay").gameObject.SetActive(true);
        }
    }

	public void Show() {
		gameObject.SetActive(true);
		
		UITweener tween = overlayBg.GetComponent<UITweener>();
		tween.PlayForward();

		// Ratio of progress to stage width; for example, 300 of 1000 gives 0.3.
		progressRate = GimmickSpawn.Instance.Progress
			/ GimmickSpawn.Instance.StageWidth;
	}

	private IEnumerator fillCoroutine(float ms) {
		// Wait a little while for bounce tween to finish
		yield return new WaitForSeconds(0.5f);
		
		float t = 0f;
		int prevDotThreshold = -1;
		while (t < 1f) {
			// t grows by the share of the fill time that passed this frame. Lerp clamps t, so the
			// bar never passes progressRate, and the exact final fill is set after the loop.
			t += SceneManager.DtMs / ms;

			// Fill progress bar
			float amount = Mathf.Lerp(0, progressRate, t);
			barFill.fillAmount = amount;

			// Update cursor position
			Vector3 cursorPos = cursor.localPosition;
			cursorPos.x = -barWidth / 2 + barWidth * amount;
			cursor.localPosition = cursorPos;

			// Update progress dots
			int dotThreshold = (int)(amount / GimmickSpawn.STAGE_RATE);
			if (dotThreshold > prevDotThreshold) {
				dots[dotThreshold].GetComponent<UITweener>().PlayForward();
				prevDotThreshold = dotThreshold;
			}

			yield return null;
		}
		barFill.fillAmount = progressRate;
	}

	public void OnBgTweenFinished() {
		overlayBg.gameObject.SetActive(false);
		transform.parent.GetComponent<GUIOverlayMenus>().ShowGrain();
		content.SetActive(true);

		// Fill time scales with progress: a rate of 0.5 gives 1600 ms, and a full stage gives 3200
		// ms.
		float ms = MAX_FILL_MS * progressRate;
		StartCoroutine(fillCoroutine(ms));
	}
}
