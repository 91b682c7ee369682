/*
 * Moves its object along x in response to SendMessage calls. BeginMoving accelerates toward
 * MAX_SPEED, StopMove decelerates to zero, and StandStill stops at once. Update runs whichever
 * phase is active. The sign of MAX_SPEED sets the direction, and ACC and DACC must share that sign
 * for the speed to build and decay.
 */
using UnityEngine;

public class OpeningCharacterController : MonoBehaviour {

	public float MAX_SPEED = 1.0f;
	public float ACC = 1.0f;
	public float DACC = 1.0f;
	private bool IsMoving = false;
	private bool IsStopping = false;
	private float currentSpeed = 0.0f;
	private Transform cachedTrans;

	// Use this for initialization
	void Start () {
		cachedTrans = transform;
	}
	
	// Update is called once per frame
	void Update () {

		if (IsMoving) {
			MoveCharacter();
		} else if (IsStopping) {
			StopCharacter();
		}
	}

	private void BeginMoving () {
		IsMoving = true;
		ConsoleLogger.Log ("speed up");
	}

	private void MoveCharacter () {
		Vector3 movement = Vector3.zero;
		// Movement uses the speed from before this frame's acceleration, so the first moving frame
		// does not move.
		movement.x += currentSpeed * Time.deltaTime;
		currentSpeed += ACC * Time.deltaTime;
		if (MAX_SPEED > 0.0f) {
			// Caps the speed; with MAX_SPEED and ACC both 1, the cap is reached after one second
			// of movement.
			currentSpeed = currentSpeed < MAX_SPEED ? currentSpeed : MAX_SPEED;
		} else {
			currentSpeed = currentSpeed > MAX_SPEED ? currentSpeed : MAX_SPEED;
		}
		cachedTrans.position += movement;
	}

	private void StopMove () {
		IsMoving = false;
		IsStopping = true;
	}

	private void StopCharacter () {
		Vector3 movement = Vector3.zero;
		movement.x += currentSpeed * Time.deltaTime;
		currentSpeed -= DACC * Time.deltaTime;
		if (MAX_SPEED > 0.0f) {
			currentSpeed = currentSpeed > 0.0f ? currentSpeed : 0.0f;
		} else {
			currentSpeed = currentSpeed < 0.0f ? currentSpeed : 0.0f;
		}
		// Clamping to exactly 0 above makes this comparison reliable, so the stopping phase ends.
		if (currentSpeed == 0.0f) {
			IsStopping = false;
		}
		cachedTrans.position += movement;

		ConsoleLogger.Log ("current speed: " + currentSpeed);
	}

	private void StandStill() {
		currentSpeed = 0.0f;
		IsMoving = false;
		IsStopping = false;
	}
}
