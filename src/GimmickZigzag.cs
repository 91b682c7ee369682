/*
 * Obstacle that drifts left at speed while its y oscillates around its starting height with
 * amplitude radius. It completes one full wave every 2*turnTime seconds.
 */
using UnityEngine;

public class GimmickZigzag : GimmickBase {

	[SerializeField]
	private float speed = 2f;
	[SerializeField]
	private float turnTime = 2f;
	[SerializeField]
	private float radius = 2f;

	private float angle = 45;
	private Vector2 startPos;
	private bool isFist;
	private bool isUp;

	public override void Start () {
		base.Start ();
		isFist = true;
	}

	void Update () {
		if (!IsUpdate ()) {
			return;
		}
		
		if (isFist) {
			startPos = transform.position;
			isFist = false;
		}
			
		float baseSP = 180f / turnTime;
		Vector3 pos = transform.position;

		angle += baseSP * Time.deltaTime;
		// y is rebuilt from startPos each frame, so only x accumulates; the phase starts at 45
		// degrees.
		transform.position = new Vector3 (pos.x, startPos.y, 0) - new Vector3 (Time.deltaTime * speed, radius * Mathf.Sin (angle/180 * Mathf.PI), 0);

		if (angle > 360) {
			angle = angle - 360;
		}
	}
}
