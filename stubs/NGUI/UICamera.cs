// Stand-in for NGUI's event camera (NGUI): hit-tests touches against UI box colliders and sends OnPress/OnClick.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {
	Dictionary<int, GameObject> pressed = new Dictionary<int, GameObject>();

	public static bool Raycast(Vector3 screenPos) {
		return HitObject(screenPos) != null;
	}

	/// <summary>
	/// Screen positions are compared directly with the collider's world position and size, with no
	/// camera conversion, unlike NGUI, which casts a ray through its UI camera.
	/// </summary>
	static GameObject HitObject(Vector3 screenPos) {
		GameObject hit = null;
		foreach (BoxCollider box in FindObjectsOfType<BoxCollider>()) {
			Vector3 scale = box.transform.lossyScale;
			Vector3 centre = box.transform.position + Vector3.Scale(box.center, scale);
			if (box.enabled
				&& Mathf.Abs(screenPos.x - centre.x) <= Mathf.Abs(box.size.x * scale.x) / 2f
				&& Mathf.Abs(screenPos.y - centre.y) <= Mathf.Abs(box.size.y * scale.y) / 2f) {
				hit = box.gameObject;
			}
		}
		return hit;
	}

	public void Update() {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began) {
				GameObject hit = HitObject(touch.position);
				pressed[touch.fingerId] = hit;
				if (hit) {
					hit.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				}
			} else if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && pressed.ContainsKey(touch.fingerId)) {
				GameObject down = pressed[touch.fingerId];
				pressed.Remove(touch.fingerId);
				if (down) {
					down.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
					if (touch.phase == TouchPhase.Ended && HitObject(touch.position) == down) {
						down.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
}
