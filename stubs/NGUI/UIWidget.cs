// Stand-in for NGUI's widgets (NGUI): plain values that nothing renders.
using UnityEngine;

public class UIRect : MonoBehaviour {
	public class AnchorPoint {
		public int absolute;
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	/// <summary>
	/// Empty here; NGUI recomputes the anchors.
	/// </summary>
	public void ResetAnchors() { }
}

public class UIWidget : UIRect {
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UISprite : UIWidget {
	public float fillAmount = 1f;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UITexture : UIWidget { }

public class UI2DSprite : UIWidget { }

public class UIProgressBar : MonoBehaviour {
	public float value = 1f;
}
