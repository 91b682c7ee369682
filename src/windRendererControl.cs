using UnityEngine;

public class windRendererControl : MonoBehaviour {
	
	private TrailRenderer _trailRenderer;
	// Use this for initialization
	void Start () {
		_trailRenderer = GetComponent<TrailRenderer>();
		// Draws wind trails on the "wind" sorting layer at order 10.
		_trailRenderer.sortingOrder = 10;
		_trailRenderer.sortingLayerName = "wind";
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Forwarded by name to the parent. Without a FadeOut receiver there, SendMessage logs an
	/// error.
	/// </summary>
	private void FadeOut() {
		transform.parent.SendMessage("FadeOut");
	}
}
