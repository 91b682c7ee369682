using UnityEngine;

/// <summary>
/// ギミック【当たると眩しくなって目が見えなくなる】
/// </summary>
public class GimmickLandmark : MonoBehaviour {

    /// <summary>
    /// 重複してるか
    /// </summary>
    private int spawnedNum;

    /// <summary>
    /// ギミック出す存在して良いかの判定
    /// </summary>
    private bool isCheck;

    /// <summary>
    /// Start.
    /// </summary>
    public void Start () {
        if (TutorialManager.Instance != null)
        {
            isCheck = true;
        }
        isCheck = true;
	}
	
    /// <summary>
    /// Update.
    /// </summary>
	void Update () {
        if (!isCheck)
        {
            // Screen.width / 2 is integer division, e.g. 1081 gives 540.
            if (Camera.main.WorldToScreenPoint(this.transform.position).x < Screen.width / 2)
            {
                isCheck = true;
            }
        }
	}
    /// <summary>
    /// Sets the spawned number.
    /// </summary>
    /// <param name="num">Number.</param>
    public void SetSpawnedNum(int num)
    {
        spawnedNum = num;
    }
}
