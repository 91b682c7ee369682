using UnityEngine;

public class SetRenderingLayerEveryFrame : MonoBehaviour {

	public string sortingLayerName;
	public int layerNum;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame, overriding any other script's sorting for this renderer.
		renderer.sortingLayerName = sortingLayerName;
		renderer.sortingOrder = layerNum;
	}
}
