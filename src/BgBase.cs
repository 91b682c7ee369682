/*
 * Base for scrolling background layers, driven by BgManager with per-layer speed.
 */
using UnityEngine;

public class BgBase : MonoBehaviour
{
	protected bool isEndTrigger;

	public bool IsEndTrigger
	{
		set{ isEndTrigger = value; }
	}

	[SerializeField]
	protected float movement = 2;

	public virtual void UpdateScroll(float x)
	{
	}
}
