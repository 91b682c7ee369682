/*
 * A singleton for the stage-select GUI, where the first instance wins. The carousel calls its Init
 * and FadeIn in Start.
 */
using UnityEngine;

public class GUIStageSelect : GUIBase
{
	private static GUIStageSelect instance;

	public static GUIStageSelect Instance {
		get { return instance; }
	}

	// NOTE オーバーレイメニューはまだない
	public bool OverlayMenuOpen {
		get { return false; }
	}

	public void Awake() {
		if (!instance) instance = this;
	}
}
