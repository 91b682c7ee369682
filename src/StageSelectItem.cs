/*
 * Runs one stage card in the stage-select carousel. Init loads its colour or greyed sprite, may
 * enable a cutscene button and derives activeOffset from the sprite width. While no press tween is
 * running and the card is not held, the card shrinks as its world x moves from centre, and the
 * filter alpha and sorting orders follow that scale. A stationary release on an unlocked card
 * fades out and loads its stage.
 */
using UnityEngine;

public class StageSelectItem : MonoBehaviour
{
	private TouchHandler touchHandler;

	private Transform rootTr; // NOTE transform always me

	private BoxCollider2D touchCollider; // NOTE collider always me

	private SpriteRenderer spriteRenderer; // NOTE renderer always me

	private SpriteRenderer unfocusedFilter;

	private StageSelectCutsceneButton cutsceneButton;

	private int stageNumber;

	private bool unlocked;

	private float activeOffset;

	// ----------------------------------------------
	// タッチイベント用変数

	private bool pressScaling;

	private float pressScaleT;

	private Vector3 fromPressScale;

	private Vector3 toPressScale;

	public void Init(int stageNumber, bool unlocked, Vector3 position, bool buttonBlack) // NOTE スケールぜんぶここで解決なう
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		if (unlocked) spriteRenderer.sprite = Resources.Load<Sprite>("StageSelectImages/StageSelect_" + stageNumber);
		else spriteRenderer.sprite = Resources.Load<Sprite>("StageSelectImages/StageSelect_" + stageNumber + "_GR");

		unfocusedFilter = transform.FindChild("UnfocusedFilter").GetComponent<SpriteRenderer>();
		// The filter stays off on locked cards, so only unlocked cards get the fading overlay.
		if (unlocked) unfocusedFilter.enabled = true;

		// 2015/03/26 v1n カットシーンへの遷移可能な条件は下記のとおり
		// チュートリアルクリア済みで、次回プレイステージあり
		if (
			LightsPersistence.Instance.ClearedTutorial &&
			LightsPersistence.Instance.ClearedStages >= stageNumber &&
			stageNumber != 2 && stageNumber != 6 // カットシーンがないステージはボタンを表示しない
		) {
			cutsceneButton = transform.FindChild("CutsceneButton").GetComponent<StageSelectCutsceneButton>();
			cutsceneButton.gameObject.SetActive(true);
			cutsceneButton.Init(stageNumber, buttonBlack);
		}

		touchHandler = TouchManager.Instance.TouchHandlers[0];
		touchHandler.TOUCH_MODE = TouchHandler.TouchMode.TOUCH_MODE_2D;

		touchCollider = GetComponent<BoxCollider2D>();

		transform.position = position;
		rootTr = transform;

		// 2015/03/23 v1n 0と1は中央に近くなるとちっちゃくなる
		var spriteBounds = spriteRenderer.sprite;
		// activeOffset is half of (sprite width − 3.25). A 7.25-wide sprite gives 2.0.
		activeOffset = ((spriteBounds.bounds.max.x - spriteBounds.bounds.min.x) + (-3.25f)) / 2.0f;

		this.stageNumber = stageNumber;
		this.unlocked = unlocked;
	}

	public void Update()
	{
		var pressFocused = false;

		if (unlocked && !GUIStageSelect.Instance.OverlayMenuOpen && !touchHandler.TouchedGUI() && touchHandler.TouchedObjects.ContainsKey(gameObject.GetInstanceID())) {
			if (touchHandler.Pressed) {
				startPressScale(true);
				pressFocused = true;
			}
			else if (touchHandler.Holding || touchHandler.PreHoldPressing) {
				pressFocused = true;
			}
			else if (touchHandler.StationaryReleased) {
				AudioManager.Instance.PlaySfx("UIConfirm", -1.0f, 1.0f);
				GUIStageSelect.Instance.FadeOut(
					delegate {
						SceneManager.Instance.LoadScene(
							stageNumber == 0 ? "Opening" : string.Format("Stage{0}Scene", stageNumber)
						);
					}
				);
			}

			if (
				touchHandler.Released ||
				touchHandler.Swiped ||
				touchHandler.Dragging
			) {
				startPressScale(false);
			}
		}

		// タッチでスケーリングしてる時はスキップ
		if (pressScaling) {
			pressScaleT += SceneManager.DtMs / 70.0f; // NOTE magic
			if (pressScaleT < 1.0f) {
				rootTr.localScale = Vector3.Lerp(fromPressScale, toPressScale, pressScaleT);
			}
			else {
				rootTr.localScale = toPressScale;
				pressScaling = false;
			}
		}
		else if (!pressFocused) {
			var offset = Mathf.Abs(rootTr.position.x);
			var currentScale = 1.0f;
			if (offset > activeOffset) {
				// Scale falls linearly from 1 at activeOffset to 0.7 at twice activeOffset. With
				// activeOffset 2 and x = 3, t is 0.5 and scale is 0.85.
				var t = Mathf.Clamp((offset / activeOffset) - 1.0f, 0.0f, 1.0f);
				var scale = 1.0f - (t * 0.3f);
				scale = Mathf.Clamp(scale, 0.7f, 1.0f);
				currentScale = scale;
			}

			var offsetScale = new Vector3(currentScale, currentScale, 1.0f);
			if (rootTr.localScale != offsetScale) rootTr.localScale = offsetScale;

			// フィルタの透過色反映
			if (unlocked) {
				// Scale 0.7..1 maps to alpha 1..0, so a centred card is unfiltered and 0.85 gives
				// 0.5.
				var t2 = 1.0f - ((currentScale - 0.7f) / 0.3f);
				if (unfocusedFilter.color.a != t2) unfocusedFilter.color = new Color(1.0f, 1.0f, 1.0f, t2);
			}

			// オーダー反映
			var order = currentScale == 1.0f ? 81 : (int)((currentScale / 0.7f) * 50.0f);
			if (spriteRenderer.sortingOrder != order) {
				spriteRenderer.sortingOrder = order;
				if (cutsceneButton != null) cutsceneButton.SetSpriteOrder(order + 2);
				unfocusedFilter.sortingOrder = order + 3;
			}
		}
	}

	public void SetTouchable(bool touchable)
	{
		touchCollider.enabled = touchable;
		if (cutsceneButton != null) cutsceneButton.SetTouchable(touchable);
	}

	private void startPressScale(bool up)
	{
		// After the return tween to Vector3.one finishes, the distance-based scale takes over
		// again.
		var stepPressScale = up ? new Vector3(1.05f, 1.05f, 1.0f) : Vector3.one;
		if (pressScaling && toPressScale == stepPressScale) return;

		pressScaleT = 0.0f;
		fromPressScale = rootTr.localScale;
		toPressScale = up ? new Vector3(1.05f, 1.05f, 1.0f) : Vector3.one;
		pressScaling = true;
	}
}
