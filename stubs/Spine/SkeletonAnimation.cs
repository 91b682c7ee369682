// Stand-in for Spine's Unity components (Spine): a skeleton with the scene's bones, and a state run by the frames.
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour {
	public Spine.Skeleton skeleton = new Spine.Skeleton();
}

public class SkeletonAnimation : SkeletonRenderer {
	public Spine.AnimationState state = new Spine.AnimationState();

	/// <summary>
	/// Only advances the state; Spine also applies it to the skeleton.
	/// </summary>
	public void Update() {
		state.Update(Time.deltaTime);
	}
}
