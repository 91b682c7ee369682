/*
 * Lays out one card per stage in a row and slides the row when the first finger swipes. Each card
 * sits (stage - offset) × ITEM_SPACING from the carousel. The offset lerps from its current value
 * toward the new focus over SLIDE_MS, and cards cannot be touched while it moves. The cursor
 * follows the focus along a row centred between the 12 stages.
 */
using UnityEngine;

public class StageSelectCarousel : MonoBehaviour
{
	public static bool CameFromCutsceneButton;

	public GameObject ITEM_PREFAB;

	public float ITEM_SPACING = 7f;

	public GUIStageSelectCursor CURSOR;

	public float CURSOR_STEP = 40f;

	public float SLIDE_MS = 250f;

	private const int STAGE_COUNT = 12;

	private StageSelectItem[] items;

	private int focus;

	// スライド中のフォーカス位置 (ステージ単位)
	private float offset;

	private float slideFrom;

	private float slideT;

	private bool sliding;

	public void Start() {
		GUIStageSelect.Instance.Init();
		GUIStageSelect.Instance.FadeIn();

		var persistence = LightsPersistence.Instance;
		focus = persistence.LastPlayedStage;
		offset = focus;

		items = new StageSelectItem[STAGE_COUNT];
		for (int stage = 0; stage < STAGE_COUNT; stage++) {
			// Stage 0 is always open. Once the tutorial is cleared, stages up to one past the
			// cleared count open too, so ClearedStages = 3 opens stages 0 to 4.
			var unlocked = stage == 0 || (persistence.ClearedTutorial && stage <= persistence.ClearedStages + 1);
			var item = (GameObject)Instantiate(ITEM_PREFAB, itemPosition(stage), Quaternion.identity);
			items[stage] = item.GetComponent<StageSelectItem>();
			items[stage].Init(stage, unlocked, itemPosition(stage), false);
		}

		CURSOR.Init(cursorPosition());
	}

	public void Update() {
		var touchHandler = TouchManager.Instance.TouchHandlers[0];
		if (touchHandler.Swiped) {
			// 左スワイプで次のステージ
			var next = Mathf.Clamp(focus - touchHandler.DirectionX, 0, STAGE_COUNT - 1);
			if (next != focus) {
				focus = next;
				// Starting from the current offset lets a swipe during a slide carry on from where
				// the cards are, without a jump.
				slideFrom = offset;
				slideT = 0.0f;
				// Cards are made untouchable only when a slide begins, not again when a swipe
				// lands mid-slide.
				if (!sliding) setTouchable(false);
				sliding = true;
				CURSOR.MoveToPosition(cursorPosition());
			}
		}

		if (!sliding) return;

		slideT += SceneManager.DtMs / SLIDE_MS;
		offset = Mathf.Lerp(slideFrom, focus, slideT);
		for (int stage = 0; stage < STAGE_COUNT; stage++) {
			items[stage].transform.position = itemPosition(stage);
		}
		if (slideT >= 1.0f) {
			sliding = false;
			setTouchable(true);
		}
	}

	private Vector3 itemPosition(int stage) {
		return transform.position + new Vector3((stage - offset) * ITEM_SPACING, 0.0f, 0.0f);
	}

	private Vector3 cursorPosition() {
		var position = CURSOR.transform.localPosition;
		// Focus 0 puts the cursor at -220 and focus 11 at +220, centred on 5.5.
		position.x = (focus - 5.5f) * CURSOR_STEP;
		return position;
	}

	private void setTouchable(bool touchable) {
		for (int stage = 0; stage < STAGE_COUNT; stage++) {
			items[stage].SetTouchable(touchable);
		}
	}
}
