/*
 * Moves the character each frame by keeping a velocity that is added straight to the position, so
 * every velocity and acceleration here is a per-frame displacement. Update branches on game state.
 * A welcome intro glides toward a fixed point, and a completed stage drifts toward the position
 * given to SetEndDriftPosition. Normal play builds velocity through updateX and updateY, then
 * clamps against the ceiling, the raycast ground and the screen sides. updateY picks dive, fall,
 * resistance or float in that priority, and dive or fall arm the flags that brake vertical speed
 * afterwards.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour {

	public float CEILING_HEIGHT;
	public float WIND_AREA_HEIGHT;
	
	public float ACCELERATION_X_FLOAT;
	public float DECELERATION_X_FLOAT;
	public float MAX_VELOCITY_X_FLOAT;
	public float ACCELERATION_X_DIVE;
	public float DECELERATION_X_DIVE;
	public float MAX_VELOCITY_X_DIVE;
	public float ACCELERATION_X_FALL;
	public float DECELERATION_X_FALL;
	public float MAX_VELOCITY_X_FALL;
	
	public float ACCELERATION_Y_WIND_BOTTOM;
	public float ACCELERATION_Y_WIND_TOP;
	public float MAX_VELOCITY_Y_WIND_BOTTOM;
	public float MAX_VELOCITY_Y_WIND_TOP;
	
	public float ACCELERATION_Y_DESCENT;
	public float MAX_VELOCITY_Y_DESCENT;
	
	public float ACCELERATION_Y_DIVE_BOTTOM;
	public float ACCELERATION_Y_DIVE_TOP;
	public float MAX_VELOCITY_Y_DIVE_BOTTOM;
	public float MAX_VELOCITY_Y_DIVE_TOP;

	public float ACCELERATION_Y_FALL;
	public float MAX_VELOCITY_Y_FALL;
	
	public float MAX_RESISTANCE_MS;
	public float MIN_RESISTANCE_MS;
	public float INITIAL_RESISTANCE_MODIFIER;
	public float CONTINUOUS_RESISTANCE_MODIFIER;
	
	private Transform rootTr;
	private CharacterInput characterInput;
	private Camera mainCamera;
	
	private Vector3 currentVelocity;
	public Vector3 CurrentVelocity { get { return currentVelocity; } }

	/// <summary>
	/// Set only when float mode snaps onto WIND_AREA_HEIGHT; cleared by any dive, fall or
	/// resistance frame.
	/// </summary>
	private bool floatingIdle;
	public bool FloatingIdle { get { return floatingIdle; } }
	
	private int GROUND_COLLISION_LAYER;
	
	/// <summary>
	/// initResistance is armed on a dive or fall frame and consumed by updateYResistance;
	/// applyingResistance stays true until the braking time runs out.
	/// </summary>
	private bool initResistance;
	private bool applyingResistance;
	private float resistanceMs;
	private float resistanceT;
	
	private Vector3 introMoveDirection;
	
	private Vector3 endOriginalPosition;
	private Vector3 endDriftPosition;
	private float endDriftT;
	
	public void Start() {
		rootTr = this.transform;
		characterInput = this.GetComponent<CharacterInput>();
		mainCamera = Camera.main;
		GROUND_COLLISION_LAYER = LayerMask.NameToLayer("Ground");
		
		introMoveDirection = (new Vector3(0, 12f, 0) - rootTr.position).normalized;
		// Moves the ceiling halfway toward the ceiling scaled by 1.7777778 over the aspect ratio.
		// With a ceiling of 10 and aspect 1.5 the scaled value is 11.85, so the ceiling becomes
		// 10.93; at aspect 1.7777778 it is unchanged. The field is overwritten, so the inspector
		// value is only the starting point.
		CEILING_HEIGHT += (1.7777778f / SceneManager.ScreenAspectRatio * CEILING_HEIGHT - CEILING_HEIGHT) * 0.5f;
	}
	
	public void Update() {
		
		if(GameManager.Instance.GameState == GameManager.State.WELCOME) {
			// Steps MAX_VELOCITY_X_FLOAT units per frame toward (0, 12, 0) until x reaches 0,
			// which starts play.
			rootTr.position += introMoveDirection * MAX_VELOCITY_X_FLOAT;
			
			if(rootTr.position.x >= 0) {
				GameManager.Instance.StartPlaying();
			}
			return;
		} else if(GameManager.Instance.GameState == GameManager.State.STAGE_COMPLETE) {
			// endDriftT rises by DtMs/3000, so the drift completes after 3000 ms of accumulated
			// frame time; Vector3.Lerp clamps it past 1.
			endDriftT += SceneManager.DtMs / 3000f;
			rootTr.position = Vector3.Lerp(endOriginalPosition, endDriftPosition, endDriftT);
			return;
		}
		
		if(!GameManager.Instance.IsUpdatable()) return;
		
		Vector3 newPosition;
		Vector3 newVelocity = currentVelocity;
		
		// A hit or dead character is frozen with zero velocity, though the side clamp below still
		// applies.
		if(Character.Instance.CharacterState == Character.State.HIT || Character.Instance.CharacterState == Character.State.DEAD) {
			newPosition = rootTr.position;
			newVelocity = Vector3.zero;
		
		} else {
			bool falling = (Character.Instance.CharacterState == Character.State.FALLING);
			// Falling overrides dive input, so at most one of the two flags is set.
			bool diving = falling ? false : characterInput.Diving();
			
			updateX(ref newVelocity, diving, falling);
			updateY(ref newVelocity, diving, falling);
			
			newPosition = rootTr.position + newVelocity;
			
			if(newPosition.y > CEILING_HEIGHT) {
				newPosition.y = CEILING_HEIGHT;
				newVelocity.y /= 2f;
			}
			
			// The ground clamp is skipped while falling, so a falling character can go below the
			// ground top.
			if(!falling) {
				float groundTop = getGroundPoint(newPosition);
				if(newPosition.y < groundTop) {
					newPosition.y = groundTop;
					newVelocity.y = 0;
				}
			}
		}
		
		// Half the visible width from the orthographic half-height. With size 5 and aspect 1.6 the
		// extent is 8, giving limits of -7 and 6.
		float screenWidthExtent = mainCamera.orthographicSize * SceneManager.ScreenAspectRatio;
		float xLimitL = -screenWidthExtent + 1;
		float xLimitR = screenWidthExtent - 2;
		
		if(newPosition.x > xLimitR) {
			newPosition.x = xLimitR;
		} else if(newPosition.x < xLimitL) {
			newPosition.x = xLimitL;
		}

		currentVelocity = newVelocity;
		rootTr.position = newPosition;
	}
	
	private void updateX(ref Vector3 velocity, bool diving, bool falling) {
		float ACCELERATION_X = diving ? ACCELERATION_X_DIVE : falling ? ACCELERATION_X_FALL : ACCELERATION_X_FLOAT;
		float DECELERATION_X = diving ? DECELERATION_X_DIVE : falling ? DECELERATION_X_FALL : DECELERATION_X_FLOAT;
		float MAX_VELOCITY_X = diving ? MAX_VELOCITY_X_DIVE : falling ? MAX_VELOCITY_X_FALL : MAX_VELOCITY_X_FLOAT;
		
		int input = characterInput.MovementInputX();
		// With no input, speed shrinks by the scaled deceleration and is clamped at zero so it
		// never flips sign; from 0.3 with a step of 0.5 it lands on 0.
		if(input == 0) {
			if(velocity.x != 0) {
				int direction = (int)Mathf.Sign(velocity.x);
				float dec = DECELERATION_X * SceneManager.FrameDelayRate;
				if(direction > 0) {
					velocity.x -= dec;
					if(velocity.x < 0) velocity.x = 0;
				
				} else if(direction < 0) {
					velocity.x += dec;
					if(velocity.x > 0) velocity.x = 0;
				}
			}
		
		} else {
			// The input sign sets the acceleration sign, and the matching signed maximum is passed
			// as the bound.
			float acc = ACCELERATION_X * input * SceneManager.FrameDelayRate;
			
			if(acc < 0) {
				adjustVelocityBounds(ref velocity.x, acc, -MAX_VELOCITY_X);
			} else {
				adjustVelocityBounds(ref velocity.x, acc, MAX_VELOCITY_X);
			}
		}
	}
	
	private void updateY(ref Vector3 velocity, bool diving, bool falling) {
		if(diving) {
			updateYDive(ref velocity);
			
			if(!initResistance) {
				initResistance = true;
				applyingResistance = true;
			}
			if(floatingIdle) {
				floatingIdle = false;
			}

		} else if(falling) {
			updateYFall(ref velocity);
			
			if(!initResistance) {
				initResistance = true;
				applyingResistance = true;
			}
			if(floatingIdle) {
				floatingIdle = false;
			}

		} else if(applyingResistance) {
			updateYResistance(ref velocity);
			
			if(floatingIdle) {
				floatingIdle = false;
			}
			
		} else {
			updateYFloat(ref velocity);
		}
	}

	private void updateYFloat(ref Vector3 velocity) {
		float charY = rootTr.position.y;
		// Exactly on WIND_AREA_HEIGHT is where the snap below leaves the character, so an idle
		// float keeps its vertical velocity unchanged.
		if(charY == WIND_AREA_HEIGHT)
			return;
		
		float acceleration = 0f;
		float vBounds = 0f;
		
		if(charY <= WIND_AREA_HEIGHT) {
			// windInfluence is 1 at y = 0 and 0 at the wind height; with height 8 and y = 4 it is
			// 0.25, placing acceleration and cap a quarter of the way from the top values toward
			// the bottom values.
			float windInfluence = Mathf.Pow(1 - charY / WIND_AREA_HEIGHT, 2);
			acceleration = (ACCELERATION_Y_WIND_TOP + (ACCELERATION_Y_WIND_BOTTOM - ACCELERATION_Y_WIND_TOP) * windInfluence) * SceneManager.FrameDelayRate;
			vBounds = MAX_VELOCITY_Y_WIND_TOP + (MAX_VELOCITY_Y_WIND_BOTTOM - MAX_VELOCITY_Y_WIND_TOP) * windInfluence;
		} else {
			acceleration = -ACCELERATION_Y_DESCENT * SceneManager.FrameDelayRate;
		}
		
		if(acceleration < 0f) {
			adjustVelocityBounds(ref velocity.y, acceleration, -MAX_VELOCITY_Y_DESCENT);
		} else {
			adjustVelocityBounds(ref velocity.y, acceleration, vBounds);
		}
		
		// When a descent from at or above the wind height would cross below it this frame, the
		// character is snapped to that height, stopped and marked idle. Update reads
		// rootTr.position only after updateY returns, so the snap holds.
		if(charY >= WIND_AREA_HEIGHT && velocity.y < 0f && velocity.y >= -MAX_VELOCITY_Y_DESCENT && charY + velocity.y < WIND_AREA_HEIGHT) {
			Vector3 newPos = rootTr.position;
			newPos.y = WIND_AREA_HEIGHT;
			rootTr.position = newPos;
			velocity.y = 0f;
			floatingIdle = true;
		}
	}
	
	private void updateYDive(ref Vector3 velocity) {
		float charY = rootTr.position.y;
		float acceleration = 0f;
		float vBounds = 0f;
		
		if(charY <= WIND_AREA_HEIGHT ) {
			float windInfluence = Mathf.Pow(1 - charY / WIND_AREA_HEIGHT, 2);
			acceleration = -(ACCELERATION_Y_DIVE_TOP - (ACCELERATION_Y_DIVE_TOP - ACCELERATION_Y_DIVE_BOTTOM) * windInfluence) * SceneManager.FrameDelayRate;
			vBounds = MAX_VELOCITY_Y_DIVE_TOP - (MAX_VELOCITY_Y_DIVE_TOP - MAX_VELOCITY_Y_DIVE_BOTTOM) * windInfluence;
			
		} else {
			acceleration = -ACCELERATION_Y_DIVE_TOP * SceneManager.FrameDelayRate;
			vBounds = MAX_VELOCITY_Y_DIVE_TOP;
		}
		
		if(acceleration < 0f) {
			adjustVelocityBounds(ref velocity.y, acceleration, -vBounds);
		} else {
			adjustVelocityBounds(ref velocity.y, acceleration, vBounds);
		}
	}
	
	private void updateYFall(ref Vector3 velocity) {
		float acceleration = -ACCELERATION_Y_FALL * SceneManager.FrameDelayRate;
		float vBounds = MAX_VELOCITY_Y_FALL;
		
		if(acceleration < 0f) {
			adjustVelocityBounds(ref velocity.y, acceleration, -vBounds);
		} else {
			adjustVelocityBounds(ref velocity.y, acceleration, vBounds);
		}
	}
	
	private void updateYResistance(ref Vector3 velocity) {
		// Braking time comes from speed relative to MAX_VELOCITY_Y_DIVE_TOP. With MIN 200, MAX 600
		// and half that top speed it is 400 ms.
		if(initResistance) {
			float dvy = Mathf.Abs(velocity.y / MAX_VELOCITY_Y_DIVE_TOP);
			resistanceMs = MIN_RESISTANCE_MS + (MAX_RESISTANCE_MS - MIN_RESISTANCE_MS) * dvy;
			resistanceT = 0f;
			initResistance = false;
			
			velocity.y *= INITIAL_RESISTANCE_MODIFIER;
		}
		
		// Velocity is scaled every frame until resistanceT reaches 1. It is then zeroed, and float
		// mode takes over on the next frame.
		if(resistanceT < 1f) {
			resistanceT += SceneManager.DtMs / resistanceMs;
			if(resistanceT < 1f) {
				velocity.y *= CONTINUOUS_RESISTANCE_MODIFIER;
			} else {
				velocity.y = 0f;
				applyingResistance = false;
			}
		}
	}
	
	private void adjustVelocityBounds(ref float velocity, float acceleration, float bounds) {
		// Moves velocity by acceleration toward a signed bound and clamps there; a zero bound
		// takes the positive branch because Mathf.Sign(0) is 1. Past the bound, acceleration is
		// subtracted to pull back: bound -2, velocity -3, acceleration -0.5 gives -2.5, then -2.
		// Otherwise it is added and clamped: bound 2, velocity 1.8, acceleration 0.5 gives 2.
		if(Mathf.Sign(bounds) < 0f) {
			if(velocity < bounds) {
				velocity -= acceleration;
				if(velocity > bounds) velocity = bounds;
			} else {
				velocity += acceleration;
				if(velocity < bounds) velocity = bounds;
			}
		} else {
			if(velocity > bounds) {
				velocity -= acceleration;
				if(velocity < bounds) velocity = bounds;
			} else {
				velocity += acceleration;
				if(velocity > bounds) velocity = bounds;
			}
		}
	}
	
	private float getGroundPoint(Vector3 position) {
		float groundY = position.y;
		
		// Casts 100 units down against the Ground layer only; with no hit the 0.575 offset is
		// added to the probe's own height.
		RaycastHit2D hit = Physics2D.Raycast((Vector2)position, -Vector2.up, 100f, 1 << GROUND_COLLISION_LAYER);
		if(hit) {
			groundY = hit.point.y;
		}
		return groundY + 0.575f;
	}
	
	public void SetEndDriftPosition(Vector3 driftPos) {
		endOriginalPosition = rootTr.position;
		endDriftPosition = driftPos;
	}
}
