using UnityEngine;

public class openingCameraWork : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Private with an empty body, so sending this message has no effect.
	/// </summary>
	private void ZoomToCharacter() {
	}
}
