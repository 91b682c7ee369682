/*
 * Obstacle that travels a half circle of the given radius from its start point, curving left or
 * right at a rate set by speed, then disables itself. Values on an attached GimmickThrowingEx
 * replace speed and radius.
 */
using UnityEngine;

public class GimmickThrowing : GimmickBase {

	public enum Direction {
		Rihgt,
		Left,
	}

	[SerializeField]
	private Direction direction;
	[SerializeField]
	private float speed = 2f;
	[SerializeField]
	private float radius = 2f;
	[SerializeField]
	private bool isRotate;

	private float angle;
	private Vector2 startPos;
	private bool isFist;

	public override void Start () {
		base.Start ();
		isFist = true;

		GimmickThrowingEx gte = gameObject.GetComponent<GimmickThrowingEx>();
		if (gte != null) {
			speed = gte.speed;
			radius = gte.radius;
		}
	}

	void Update () {
		if (!IsUpdate ()) {
			return;
		}
		
		if (isFist) {
			// The start is captured on the first updating frame, not in Start, so it is where the
			// object sits when motion begins.
			startPos = transform.position;
			isFist = false;
		}

		// Degrees per second: speed 2 gives 90, so the 180-degree arc takes 2 seconds.
		float baseSP = 180f / speed;
		Vector3 pos = transform.position;
		switch (direction) {
		case Direction.Left:
			angle += baseSP * Time.deltaTime;
			// The circle's centre is radius to the left; angle 0 is the start point and 180 lands
			// 2*radius to the left.
			pos = new Vector3 (startPos.x - radius, startPos.y, 0) + new Vector3 (radius * Mathf.Cos (angle/180 * Mathf.PI), radius * Mathf.Sin (angle/180 * Mathf.PI), 0);
			break;
		case Direction.Rihgt:
			angle += baseSP * Time.deltaTime;
			pos = new Vector3 (startPos.x + radius, startPos.y, 0) + new Vector3 (-radius * Mathf.Cos (angle/180 * Mathf.PI), radius * Mathf.Sin (angle/180 * Mathf.PI), 0);
			break;
		}
			
		if (isRotate) {
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, transform.rotation.eulerAngles.z + 360 * Time.deltaTime));
		} else {
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, angle));
		}
			
		transform.position = pos;

		// Past 180 degrees the arc is done and Update stops running.
		if (angle > 180 || angle < 0) {
			enabled = false;
		}
	}
}
