/*
 * Routes the hanger's trigger contacts by layer name: items are grabbed, obstacles crash it, and
 * ground crashes it with the flag true.
 */
using UnityEngine;

public class HangerCollision : MonoBehaviour {
	public void OnTriggerEnter2D(Collider2D collided) {
		if (!GameManager.Instance.IsUpdatable()) {
			return;
		}
		collide (collided);
	}
	
	/// <summary>
	/// Continuing overlaps also collide, so repeated Grab calls depend on the item's own guard.
	/// </summary>
	public void OnTriggerStay2D(Collider2D collided) {
		if (!GameManager.Instance.IsUpdatable()) {
			return;
		}
		collide (collided);
	}
	
	private void collide(Collider2D collided) {
		GameObject collidedObj = collided.gameObject;
		string layerName = LayerMask.LayerToName (collidedObj.layer);
		
		switch(layerName) {
		case "Item":
			collidedObj.GetComponent<Item>().Grab();
			break;
		case "Obstacle":
			Hanger.Instance.Crash(false);
			break;
		case "Ground":
			Hanger.Instance.Crash(true);
			break;
		}
	}
}
