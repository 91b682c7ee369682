/*
 * Runs the title screen. On start it instantiates the two Android prefabs, begins social sign-in
 * and fades the title GUI in, starting the music once the fade ends. While controllable, the first
 * touch press fades the music and screen out over 250 ms and loads the stage select, and Escape
 * opens a quit dialog.
 */
using UnityEngine;

public class Title : MonoBehaviour
{
	public GameObject HOCKEYAPP_PREFAB_IOS;

	public GameObject HOCKEYAPP_PREFAB_ANDROID;

	public GameObject ANDROID_NATIVE_DIALOG_PREFAB;

	private bool controllable;

	public void Start()
	{
		// v1p Android向けHockey App Inject
		Instantiate(HOCKEYAPP_PREFAB_ANDROID);

		// 2015/04/07 Android向けネイティブ通知ダイアログ SetActiveがだめなので気をつける
		var dialog = Instantiate(ANDROID_NATIVE_DIALOG_PREFAB);
		// Instantiate appends "(Clone)" to the name, so a fixed name is set here.
		dialog.name = "AndroidNativeDialog";

		// 2014/11/28 SocialUtilityにて認証処理開始
		SocialUtility.Instance.Auth(true);

		// 2014/12/10 VNテキストの文章を変更v4 タイトル画面からゲーム開始となった
		GUITitle.Instance.Init();
		GUITitle.Instance.FadeIn(
			delegate {
				AudioManager.Instance.PlayBgm("Title", true, -1.0f, 0.00f);
				GUITitle.Instance.SetFadeColor(Color.black);
			}
		);

		controllable = true;
	}

	public void Update()
	{
		if (controllable) {
			if (TouchManager.Instance.TouchHandlers[0].Pressed) {
				// Clearing the flag at once stops repeated presses during the fade from starting
				// another transition. It also stops Escape from being handled afterwards.
				controllable = false;
				AudioManager.Instance.FadeOutBgm(250, true);
				AudioManager.Instance.PlaySfx("UISceneChange", -1.0f, 1.0f);
				GUITitle.Instance.FadeOut(
					250.0f, // NOTE magic
					delegate {
						SceneManager.Instance.LoadScene("StageSelectScene");
					}
				);
			}
			else if (Input.GetKeyDown(KeyCode.Escape)) {
				AndroidNativeDialog.Instance.ShowDialogWindow(
					"Quit game?", "Yes", "No",
					delegate {
						Application.Quit();
					},
					delegate {
						return;
					}
				);
			}
		}
	}
}
