/*
 * Size and flags of one wave segment; SetSpawnedNum passes a number to every landmark gimmick
 * beneath it.
 */
using UnityEngine;

public class Wave : MonoBehaviour {

	public bool isEnd = false;
	public bool isNotFrontBg = false;
	public float width = 29;
	public float height = 13.5f;

	public void SetSpawnedNum(int num) {
		foreach (GimmickLandmark gimmick in GetComponentsInChildren<GimmickLandmark>()) {
			gimmick.SetSpawnedNum (num);
		}
	}
}
