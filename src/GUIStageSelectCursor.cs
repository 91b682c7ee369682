/*
 * Glides a cursor's local position toward a target with SmoothDamp. Init must run first to snap
 * the cursor to its starting point. After that, MoveToPosition only changes the target.
 */
using UnityEngine;

public class GUIStageSelectCursor : MonoBehaviour
{
	private Vector3 targetPosition;

	private Transform rootTr; // NOTE transform always me

	private bool inited;

	private Vector3 moveVel = Vector3.zero;

	public void Init(Vector3 targetPosition)
	{
		rootTr = transform;
		rootTr.localPosition = targetPosition;
		this.targetPosition = targetPosition;
		inited = true;
	}

	public void Update()
	{
		// Until Init has run, the cursor stays wherever it was placed.
		if (!inited) return;

		transform.localPosition = Vector3.SmoothDamp(
			transform.localPosition, targetPosition, ref moveVel, 0.2f
		);
	}

	public void MoveToPosition(Vector3 targetPosition)
	{
		this.targetPosition = targetPosition;
	}
}
