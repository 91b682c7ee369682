/*
 * Obstacle that starts moving the first frame IsUpdate allows it and then steps repeatedly in one
 * direction with pauses. Each cycle tweens to one offset, waits stayTime, then tweens to the next.
 * That tween's completion builds the next cycle. movePos carries the position across cycles, so
 * the object keeps drifting left or up.
 */
using UnityEngine;


public class GimmickStay : GimmickBase {

	public enum MoveType {
		Holizontality,
		Verticality,
	}

	[SerializeField]
	private MoveType moveType;
	[SerializeField]
	private float time = 2f;
	[SerializeField]
	private float stayTime = 1f;
	[SerializeField]
	private float movement = 2f;


	private Vector2 movePos;
	private bool isGoTween = false;

	private GoTweenChain goTweenChain;


	void Update() {
		if (!IsUpdate () || isGoTween) {
			return;
		}
			
		isGoTween = true;
		// Converts the distance into local units by the x scale, so movement 2 with scale 2
		// becomes 1; runs once because isGoTween blocks later frames.
		movement = movement/ transform.localScale.x;
		movePos = new Vector2 ();

		setGoTween (null);
	}

	private void setGoTween(AbstractGoTween tween) {

		Vector2 basePos;

		basePos = new Vector2 ();

		// Each cycle moves two steps: from movePos (0,0) with movement 2 horizontally, it goes to
		// (-2,0), pauses, then moves to (-4,0).
		if (moveType == MoveType.Holizontality) {
			basePos = movePos - new Vector2 (movement, 0);
			movePos = basePos - new Vector2 (movement, 0);
		} else {
			basePos = movePos + new Vector2 (0, movement);
			movePos = basePos + new Vector2 (0, movement);
		}
			

		GoTween goTweenToPos = new GoTween (
			transform, 
			time, 
			new GoTweenConfig ().localPosition (new Vector3 (basePos.x, basePos.y, 0)).setEaseType (GoEaseType.QuadOut)
		);

		GoTween goTween = new GoTween (
			transform, 
			time, 
			new GoTweenConfig ().localPosition (new Vector3 (movePos.x, movePos.y, 0)).setEaseType (GoEaseType.QuadOut)
			.onComplete (setGoTween)
		);


		// The previous chain is destroyed before the new one replaces it.
		if( goTweenChain != null ) goTweenChain.destroy();
		goTweenChain = new GoTweenChain ();
		goTweenChain.append (goTweenToPos)
			.appendDelay (stayTime)
			.append (goTween);

		goTweenChain.play();
	}

	void OnDestroy() {
		if (goTweenChain != null) {
			goTweenChain.destroy ();
		}
	}
}
