using UnityEngine;

public class WhiteOut : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other) {
		// Behaviour depends on the object's name; the parent must handle WhiteOut or UmbrellaIn.
		if (gameObject.name == "WhiteOutTrigger") {
			transform.parent.SendMessage ("WhiteOut");
		} else if (gameObject.name == "UmbrellaTrigger") {
			transform.parent.SendMessage ("UmbrellaIn");
		}
	}
}
