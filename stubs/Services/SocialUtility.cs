// Stand-in for the game's sign-in helper (Game Center / Google Play): signs nobody in.
using UnityEngine;

public class SocialUtility {
	static SocialUtility instance;
	public static SocialUtility Instance {
		get {
			if (instance == null) instance = new SocialUtility();
			return instance;
		}
	}

	public void Auth(bool showUI) {
		Debug.Log("[social] sign-in is not available: nobody signed in");
	}
}
