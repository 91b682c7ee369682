/*
 * Drives the hanger's Spine animation from Hanger's state, playing the damage clip once while it
 * is in HIT and the looping carried clip otherwise.
 */
using UnityEngine;

public class HangerAnimation : MonoBehaviour {

	private enum AnimState {
		IDLE, HIT, 
	}

	private const string IDLE = "carried";
	private const string HIT = "damaged";

	private SkeletonAnimation skeletonAnimation;
	private AnimState state;

	public void Start() {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	public void Update () {
		if (!GameManager.Instance.IsUpdatable()) {
			return;
		}
		switch (Hanger.Instance.HangerState) {
		case Hanger.State.HIT:
			hit ();
			break;
		default:
			idle ();
			break;
		}
	}

	private void hit() {
		// The cached state means a clip is set only on a change, so it is not restarted every
		// frame.
		if (state == AnimState.HIT) {
			return;
		}
		state = AnimState.HIT;
		skeletonAnimation.state.SetAnimation (0, HIT, false);
	}

	private void idle() {
		if (state == AnimState.IDLE) {
			return;
		}
		state = AnimState.IDLE;
		skeletonAnimation.state.SetAnimation (0, IDLE, true);
	}

}
