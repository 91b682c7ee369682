/*
 * Per-object speed and radius that GimmickThrowing reads in Start, replacing its own.
 */
using UnityEngine;

public class GimmickThrowingEx : MonoBehaviour {
	public float speed = 1.5f;
	public float radius = 6f;
}
