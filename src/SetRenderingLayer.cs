using UnityEngine;

public class SetRenderingLayer : MonoBehaviour {

	public string sortingLayerName;
	public int layerNum;

	// Use this for initialization
	void Start () {
		// Applied once at Start; later changes from other code stay in effect.
		renderer.sortingLayerName = sortingLayerName;
		renderer.sortingOrder = layerNum;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
