/*
 * Every LateUpdate shows the closed umbrella aura while diving in an updatable game and the open
 * one otherwise. It then copies two Spine bones' positions and z rotations onto their marker
 * transforms.
 */
using UnityEngine;
using Spine;

public class EnergyIndicator : MonoBehaviour {
	
	public float MAX_SCALE_X; // max
	public float MAX_SCALE_Y; // max
	public float MAX_SCALE_T; // max
	public float MIN_SCALE; //min
	
	
	public SkeletonRenderer skeletonRenderer;
	
	public Bone boneU;
	public Bone boneT;
	
	public Transform trans_u;
	public MeshRenderer umbrellaAuraOpen;
	public MeshRenderer umbrellaAuraClosed;
	
	public Transform trans_t;
	
	public SpriteRenderer torsoRenderer;
	
	public CharacterInput input;
	
	private Transform cachedTransform;
	
	private Vector3 posVect = Vector3.zero;
    private Vector3 rotVect = Vector3.zero;
	private Quaternion rot = Quaternion.identity;
	
	private void Start () {
		// Bones found by name replace any inspector value.
		boneU = skeletonRenderer.skeleton.FindBone("umbrella_mark");
		boneT = skeletonRenderer.skeleton.FindBone("torso_mark");
	}
	
	private void LateUpdate () {
		if(input.Diving() && GameManager.Instance.IsUpdatable())
		{
			umbrellaAuraOpen.enabled = false;
			umbrellaAuraClosed.enabled = true;
		}
		else
		{
			umbrellaAuraOpen.enabled = true;
			umbrellaAuraClosed.enabled = false;
		}
		
		TrailBone(boneU, trans_u);
		TrailBone(boneT, trans_t);
		
	}
	
	void TrailBone(Bone bone, Transform trans)
	{
		posVect.x = bone.worldX;
		posVect.y = bone.worldY;
		posVect.z = 0.0f;
		
		rotVect = trans.rotation.eulerAngles;
		
		// Bone coordinates go into localPosition, while rotation is set in world space and keeps
		// the existing x and y angles.
		trans.localPosition = posVect;
		
		rot = Quaternion.Euler(rotVect.x,  rotVect.y, bone.worldRotation);
		
		trans.rotation = rot;
	}
}
