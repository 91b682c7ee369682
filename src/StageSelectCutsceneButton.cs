/*
 * Drives a touch button on a stage-select card. It grows while pressed, and on a stationary
 * release it plays a confirm sound, fades the stage-select screen out and then loads the cutscene
 * scene for its stage number. Gestures come from the first TouchManager handler and are ignored
 * while the overlay menu is open or a GUI element was touched. Init must run before Update.
 */
using UnityEngine;

public class StageSelectCutsceneButton : MonoBehaviour
{
	private TouchHandler touchHandler;

	private Transform rootTr; // NOTE transform always me

	private BoxCollider2D touchCollider; // NOTE collider always me

	private SpriteRenderer spriteRenderer; // NOTE renderer always me

	private int stageNumber;

	private Vector3 downScale;

	private Vector3 upScale;

	// ----------------------------------------------
	// タッチイベント用変数

	private bool pressScaling;

	private float pressScaleT;

	private Vector3 fromPressScale;

	private Vector3 toPressScale;

	public void Init(int stageNumber, bool black) // 2015/04/04 v2a
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		if (black) spriteRenderer.color = Color.black;

		touchHandler = TouchManager.Instance.TouchHandlers[0];
		touchHandler.TOUCH_MODE = TouchHandler.TouchMode.TOUCH_MODE_2D;

		touchCollider = GetComponent<BoxCollider2D>();

		rootTr = transform;
		this.stageNumber = stageNumber;

		downScale = rootTr.localScale;
		// The pressed size is 1.3 times the scale captured at Init, with z held at 1. For example,
		// a 0.5 scale grows to 0.65.
		upScale = downScale * 1.3f;
		upScale.z = 1.0f;
	}

	public void Update()
	{
		if (
			!GUIStageSelect.Instance.OverlayMenuOpen &&
			!touchHandler.TouchedGUI() &&
			touchHandler.TouchedObjects.ContainsKey(gameObject.GetInstanceID())
		) {
			if (touchHandler.Pressed) {
				startPressScale(true);
			}
			else if (touchHandler.Holding || touchHandler.PreHoldPressing) {

			}
			else if (touchHandler.StationaryReleased) {
				AudioManager.Instance.PlaySfx("UIConfirm", -1.0f, 1.0f);

				// 2015/03/25 v1n
				GUIStageSelect.Instance.FadeOut(
					delegate {
						// The stage is saved as the last one played before the scene changes.
						LightsPersistence.Instance.LastPlayedStage = stageNumber;
						LightsPersistence.Instance.Save();

						// 2015/08/20 カットシーンから戻ってきたらアニメーションは省略する
						if (stageNumber == 0 || stageNumber == 11) {
							StageSelectCarousel.CameFromCutsceneButton = stageNumber == 0;
							SceneManager.Instance.LoadScene(stageNumber == 0 ? "Opening" : "Ending");
						}
						else {
							SceneManager.Instance.LoadScene(
								string.Format("Cutscene{0}Scene", stageNumber)
							);
						}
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

		if (pressScaling) {
			// The tween lasts about 70 ms: t grows by DtMs/70 each frame and the scale snaps to
			// the target at 1.
			pressScaleT += SceneManager.DtMs / 70.0f; // NOTE magic
			if (pressScaleT < 1.0f) {
				rootTr.localScale = Vector3.Lerp(fromPressScale, toPressScale, pressScaleT);
			}
			else {
				rootTr.localScale = toPressScale;
				pressScaling = false;
			}
		}
	}

	public void SetSpriteOrder(int order) // 2015/04/04 v2a add
	{
		spriteRenderer.sortingOrder = order;
	}

	public void SetTouchable(bool touchable) // 2015/04/04 v2a add
	{
		touchCollider.enabled = touchable;
	}

	private void startPressScale(bool up)
	{
		var stepPressScale = up ? upScale : downScale;
		// A repeated request for the same target during a tween is ignored, so the tween does not
		// restart from its current point.
		if (pressScaling && toPressScale == stepPressScale) return;

		pressScaleT = 0.0f;
		fromPressScale = rootTr.localScale;
		toPressScale = up ? upScale : downScale;
		pressScaling = true;
	}
}
