// Ending: the animation player, the homeless man and his stoppers, the boy, the credits and the pigeon.
using UnityEngine;

public static class EndingScene
{
	public static void Build() {
		// The camera gets an Animator that is added switched off, so it does not play on its own
		// when the scene starts.
		Scenes.MainCamera(0f, 0f, 5f).gameObject.AddComponent<Animator>().enabled = false;
		// UIRoot builds a child named "Fader" and Fader looks that child up by name, so one fader
		// is shared by the pigeon control, the animation player and the credit roller.
		GUIScreenFader fader = Scenes.Fader(Scenes.UIRoot("GUIEnding"));

		OpeningCharacterController walker = Scenes.Walker("homeless", -4f, -2f);
		GameObject homeless = walker.gameObject;

		GameObject pigeon = Scenes.Child(null, "pigeon", 3f, 3f);
		// The pigeon and its feather aura start inactive, so neither shows at the start of the
		// scene.
		pigeon.SetActive(false);
		Scenes.Child(pigeon, "skeleton", 0f, 0f).AddComponent<SkeletonAnimation>();
		GameObject featherAura = Scenes.Child(pigeon, "featherAura", 0f, 0f);
		featherAura.SetActive(false);
		pigeon.AddComponent<Animator>().AddClipEvent(2f, "land");
		pigeonAnimationControl control = pigeon.AddComponent<pigeonAnimationControl>();
		control.featherAura = featherAura;
		control.fader = fader;

		EndingAnimationPlayer player = Scenes.Child(null, "EndingAnimationPlayer", 0f, 0f).AddComponent<EndingAnimationPlayer>();
		// The homeless man's skeleton is a child of the walker, so it moves with the walker's body
		// while the player drives its animation.
		player.homelessSkAnim = Scenes.Child(homeless, "skeleton", 0f, 0f).AddComponent<SkeletonAnimation>();
		player.boySkAnim = Scenes.Child(null, "boy", 2f, -2f).AddComponent<SkeletonAnimation>();
		player.gunFireAnimation = Scenes.Child(null, "gunFire", -3f, -2f).AddComponent<Animator>();
		player.pigeon = pigeon;
		player.fader = fader;
		player.homeless = walker;

		// The stoppers stand on the walker's line at y = -2, and the homeless man starts at x =
		// -4. Walking right, he reaches walkStopper at x = 0 first and exitStopper at x = 6 after
		// it.
		Stopper("walkStopper", 0f, player);
		Stopper("exitStopper", 6f, player);

		CreditRoller roller = Scenes.Child(null, "CreditRoller", 0f, 0f).AddComponent<CreditRoller>();
		roller.pigeon = pigeon;
		roller.fader = fader;
		roller.fadeInTime = 0.5f;
		roller.fadeoutTime = 0.5f;
		roller.lastTime = 1f;
		// Three credits, each an inactive child at local (0, 1) under the roller, so none shows
		// until it is switched on.
		roller.credits = new SpriteRenderer[3];
		for (int i = 0; i < roller.credits.Length; i++) {
			GameObject credit = Scenes.Child(roller.gameObject, "Credit" + i, 0f, 1f);
			credit.SetActive(false);
			roller.credits[i] = credit.AddComponent<SpriteRenderer>();
		}
	}

	/// <summary>
	/// Builds a 0.5 by 4 box centred at height -2. That covers y from -4 to 0 and so crosses the
	/// walker's path, which also runs at y = -2.
	/// </summary>
	static void Stopper(string name, float x, EndingAnimationPlayer player) {
		GameObject stopper = Scenes.Child(null, name, x, -2f);
		stopper.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 4f);
		stopper.AddComponent<stopHomeless>().animPlayer = player;
	}
}
