/*
 * Classifies one finger each frame from whether it is down and where it is. It marks a press and a
 * release, a drag once the finger moves more than 20 px from the press, a swipe for each 80 px of
 * horizontal travel while dragging, and a hold after 200 ms without dragging. UpdateTouch must run
 * once per frame, since its flags last only until the next call. In 2D mode it also records the
 * colliders under the finger.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchHandler
{
	public enum TouchMode { TOUCH_MODE_NONE, TOUCH_MODE_2D }

	public TouchMode TOUCH_MODE;

	private const float DRAG_PX = 20f;

	private const float SWIPE_PX = 80f;

	private const float HOLD_MS = 200f;

	private const float STILL_MS = 150f;

	private bool down;

	private float downMs;

	private float stillMs;

	private int directionX;

	private Vector2 pressPosition;

	private Vector2 swipeStart;

	private Dictionary<int, GameObject> touchedObjects = new Dictionary<int, GameObject>();

	public bool Pressed { get; private set; }

	public bool PreHoldPressing { get; private set; }

	public bool Holding { get; private set; }

	public bool Dragging { get; private set; }

	public bool Swiped { get; private set; }

	public bool Released { get; private set; }

	public bool StationaryReleased { get; private set; }

	public Vector2 Position { get; private set; }

	public Dictionary<int, GameObject> TouchedObjects {
		get { return touchedObjects; }
	}

	// 最後に動いた横方向 止まってしばらくしたら0
	public int DirectionX {
		// The direction is reported only while dragging and only if the finger moved within the
		// last 150 ms.
		get { return Dragging && stillMs < STILL_MS ? directionX : 0; }
	}

	public bool TouchedGUI() {
		return (down || Released) && UICamera.Raycast(Position);
	}

	public void UpdateTouch(bool touching, Vector2 position) {
		var dtMs = SceneManager.DtMs;
		Pressed = touching && !down;
		Released = !touching && down;
		// This uses the previous frame's Dragging, because Dragging is only updated further down.
		StationaryReleased = Released && !Dragging;
		Swiped = false;
		down = touching;

		if (Pressed) {
			pressPosition = swipeStart = position;
			downMs = stillMs = 0f;
			directionX = 0;
		}
		else if (down) {
			downMs += dtMs;
			// Position still holds the last frame's point here, which is what the stillness and
			// direction tests compare against.
			stillMs = position == Position ? stillMs + dtMs : 0f;
			if (position.x != Position.x) directionX = position.x > Position.x ? 1 : -1;
		}
		Position = position;

		Dragging = down && (Dragging || (position - pressPosition).magnitude > DRAG_PX);
		// For example, dragging from x = 0 to 90 swipes and moves swipeStart to 90. The next swipe
		// comes only past x = 170 or below x = 10.
		if (Dragging && Mathf.Abs(position.x - swipeStart.x) > SWIPE_PX) {
			Swiped = true;
			swipeStart = position;
		}
		Holding = down && !Dragging && downMs >= HOLD_MS;
		PreHoldPressing = down && !Dragging && !Holding;

		if (down && TOUCH_MODE == TouchMode.TOUCH_MODE_2D) {
			touchedObjects.Clear();
			foreach (var hit in Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(position))) {
				touchedObjects[hit.gameObject.GetInstanceID()] = hit.gameObject;
			}
		}
		else if (!Released) {
			touchedObjects.Clear();
		}
	}
}
