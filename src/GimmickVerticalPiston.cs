/*
 * Obstacle that rises with an elastic ease over time and then drops in half that time. It loops
 * because the drop tween's completion rebuilds the chain.
 */
using UnityEngine;

/// <summary>
/// 縦に区動作する機械を再現したGIMICK
/// </summary>
public class GimmickVerticalPiston : GimmickBase {

	[SerializeField]
	private float time = 2f;
	[SerializeField]
	private float movement = 2f;

	private GoTweenChain goTweenChain;

	public override void Start () {
		base.Start ();
		setGoTween (null);
	}

	private void setGoTween(AbstractGoTween tween) {
		// The false flag gives absolute local targets, so the piston swings between y = movement
		// and y = -movement.
		GoTween goTweenToPosUp = new GoTween (
			transform, 
			time, 
			new GoTweenConfig ().localPosition (new Vector3 (0, movement, 0),false).setEaseType (GoEaseType.ElasticOut)
		);

		GoTween goTweenToPosDown = new GoTween (
			transform, 
			time/2, 
			new GoTweenConfig ().localPosition (new Vector3 (0, -movement, 0), false).onComplete (setGoTween)
		);

		if( goTweenChain != null ) goTweenChain.destroy();
		goTweenChain = new GoTweenChain ();
		goTweenChain.append (goTweenToPosUp)
		.append (goTweenToPosDown);

		goTweenChain.play();
	}

	void OnDestroy() {
		if (goTweenChain != null) {
			goTweenChain.destroy ();
		}
	}

}
