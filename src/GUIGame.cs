/*
 * A singleton for the game-scene GUI. Init must run before OverlayMenus is used, because it finds
 * the "OverlayMenus" child and initialises it. GameManager.Start calls Init before FadeIn.
 */
using UnityEngine;

public class GUIGame : GUIBase
{
	private static GUIGame instance;

	public static GUIGame Instance {
		get { return instance; }
	}

	private GUIOverlayMenus overlayMenus;

	public GUIOverlayMenus OverlayMenus {
		get { return overlayMenus; }
	}

	public void Awake() {
		if (!instance) instance = this;
	}

	public override void Init() {
		base.Init();
		overlayMenus = transform.FindChild("OverlayMenus").GetComponent<GUIOverlayMenus>();
		overlayMenus.Init();
	}
}
