/*
 * Editor helper holding the edit area's size and mode. Wave mode hides the Stage object's children
 * and resets width and name. Stage mode shows them and sets width to zero.
 */
using UnityEngine;

public class LevelEditManager : MonoBehaviour {

	public enum EditType {
		Wave,
		Stage,
	}

	private readonly float InitWidth = 25;

	public float height = 15;
	public float width;
	

	public EditType type;
	
	public string WaveName = string.Empty;

	private static LevelEditManager instance = null;

	public static LevelEditManager Instance {
		get { return instance; }
	}

	public void Awake() {
		// The first Awake wins the static Instance.
		if (!instance) {
			instance = this;
		}

		width = InitWidth;
	}

	public void ChangeEditType() {
		switch(type) {
		case EditType.Wave:
			foreach (Transform t in GameObject.Find ("Stage").transform) {
				t.gameObject.SetActive (false);
			}
			width = InitWidth;
			WaveName = "Wave";
			break;
		case EditType.Stage:
			foreach (Transform t in GameObject.Find ("Stage").transform) {
				t.gameObject.SetActive (true);
			}
			width = 0;
			break;
		default:
			break;
		}
	}

	void OnDrawGizmos() {

	}
}
