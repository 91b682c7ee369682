/*
 * Button handlers for the in-game menus: retry, stage select, resume and an ad option. Scene loads
 * run inside the GUIGame fade-out callback, so the new scene loads only after the screen has
 * faded.
 */
using UnityEngine;

public class GUIGameButtons : MonoBehaviour
{
	public void OnPressedRetry() {
		// Continue data is cleared before the current scene is reloaded by name.
		LightsPersistence.Instance.ResetContinueData();
		AudioManager.Instance.PlaySfx("UIConfirm", -1f);
		GUIGame.Instance.FadeOut(() => {
			SceneManager.Instance.LoadScene(Application.loadedLevelName);
		});
	}

	public void OnPressedStageSelect() {
		AudioManager.Instance.PlaySfx("UIConfirm", -1f);
		GUIGame.Instance.FadeOut(() => {
			SceneManager.Instance.LoadScene("StageSelectScene");
		});
	}
	
	public void OnPressedResume() {
		GameManager.Instance.TogglePause();
	}

	public void OnPressedPlayAd() {
		// Saves the current wave id and adds the gained item count to persistence before the ad
		// plays. The first ad callback reloads this scene; the second goes to stage select.
		LightsPersistence.Instance.LastAchievedWaveId = GimmickSpawn.Instance.getCurrentWaveId ();

        LightsPersistence.Instance.AddLastGainItemCnt (GimmickSpawn.Instance.getLastGainItemCnt ());

		// Hides the overlay menus while the ad video shows.
		transform.FindChild ("OverlayMenus").gameObject.SetActive (false);
		ADCAdManager.Instance.ShowAdVideo(	
			() => {
				AudioManager.Instance.PlaySfx("UIConfirm", -1f);
				GUIGame.Instance.FadeOut(() => {
					SceneManager.Instance.LoadScene(Application.loadedLevelName);
				});
				return;

			},
			() => {
				GUIGame.Instance.FadeOut(() => {
                    SceneManager.Instance.LoadScene("StageSelectScene");
				});
				return;
			}
		);
	}
}
