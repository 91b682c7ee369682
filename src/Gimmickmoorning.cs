/*
 * Obstacle that spins constantly while flying left in two phases. It goes straight for
 * straightMove units, then follows a parabola rising or falling from the point where the curve
 * begins.
 */
using UnityEngine;

public class Gimmickmoorning : GimmickBase {

	[SerializeField]
	private float speed = 4f;
	[SerializeField]
	private float straightMove = 2f;
	[SerializeField]
	private float curveStrong = 1f;
	[SerializeField]
	private bool up = true;

	private enum State {
		Straignt,
		Curve,
	}

	private State state = State.Straignt;
	private Vector2 startPos;
	private float angle;
	private bool isFirst = true;


	void Update () {
		if (!IsUpdate ()) {
			return;
		}

		if (isFirst) {
			startPos = transform.position;
			isFirst = false;
		}

		float dTime = Time.deltaTime;
		Vector2 move = transform.position;
		switch (state) {
		case State.Straignt:
			move = move - new Vector2 (dTime * speed, 0);
			if (startPos.x - transform.position.x > straightMove) {
				state = State.Curve;
				// Resetting startPos at the turn makes that point the parabola's vertex.
				startPos = transform.position;
			}
			break;
		case State.Curve:
			move.x -= dTime * speed;
			// Example: 2 units past the vertex with curveStrong 1, y shifts by 4, up or down
			// according to the up flag.
			move.y = startPos.y + (startPos.x - move.x) * (startPos.x - move.x) * curveStrong * (up ? 1 : -1);
			break;
		}

		// Spins 720 degrees per second, wrapped back by 360.
		angle += dTime * 720; 
		if (angle > 360) {
			angle = angle - 360;
		}
		transform.rotation = Quaternion.Euler (new Vector3 (0, 0, angle));
		transform.position = move;
	}
		
}
