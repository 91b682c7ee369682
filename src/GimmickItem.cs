using UnityEngine;

/// <summary>
/// ギミック【枝枠ロゴ】
/// </summary>
public class GimmickItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
