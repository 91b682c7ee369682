/*
 * A singleton for the title GUI, where the first instance to wake keeps the static slot.
 */
using UnityEngine;

public class GUITitle : GUIBase
{
	private static GUITitle instance;

	public static GUITitle Instance {
		get { return instance; }
	}

	public void Awake() {
		if (!instance) instance = this;
	}
}
