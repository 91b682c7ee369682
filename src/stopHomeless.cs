using UnityEngine;

public class stopHomeless : MonoBehaviour {

	public EndingAnimationPlayer animPlayer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Matching is by object names, so renaming either object in the scene disables this stop.
		if(other.gameObject.name == "homeless"){
			other.gameObject.SendMessage("StopMove");

			// Only the stopper named walkStopper starts the search sequence.
			if(gameObject.name == "walkStopper"){
				animPlayer.StopAndSearch();
			}
		}
	}
}
