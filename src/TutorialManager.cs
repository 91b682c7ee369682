/*
 * Finishes the tutorial once. It marks the tutorial cleared, saves, and fades out to the stage
 * select. The completed flag makes every later call do nothing.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	private static TutorialManager instance;
	public static TutorialManager Instance { get { return instance; } }

	private bool completed;

	public void Awake() {
		if(!instance) instance = this;
	}

	public void StageComplete() {
		if(completed) return;
		completed = true;

		LightsPersistence.Instance.ClearedTutorial = true;
		LightsPersistence.Instance.Save();
		GUIGame.Instance.FadeOut(() => {
			SceneManager.Instance.LoadScene("StageSelectScene");
		});
	}
}
