// Opening: the animation player with its triggers and winds, the walking boy, feather, umbrella and backgrounds.
using UnityEngine;

public static class OpeningScene
{
	public static void Build() {
		Scenes.MainCamera(0f, 0f, 5f).gameObject.AddComponent<openingCameraWork>();
		GameObject gui = Scenes.UIRoot("GUIOpening");

		GameObject background = Scenes.Child(null, "background", 0f, 0f);
		Scenes.Child(background, "cave", 0f, 0f);
		// Only the cave shows at first, because the shore starts inactive.
		Scenes.Child(background, "shore", 0f, 0f).SetActive(false);

		// The boy starts at x = -6 on the line y = -3.3, which is the same height as both
		// triggers. Walking right, he meets the white-out trigger at x = 0.5.
		GameObject boy = Scenes.Walker("boy", -6f, -3.3f).gameObject;
		SkeletonAnimation skeleton = Scenes.Child(boy, "skeleton", 0f, 0f).AddComponent<SkeletonAnimation>();
		Scenes.Child(boy, "glow", 0f, 0f).AddComponent<Animator>();
		Scenes.Child(boy, "aura", 0f, 0f).AddComponent<Animator>();

		GameObject root = Scenes.Child(null, "OpeningAnimationPlayer", 0f, 0f);
		GameObject whiteOut = Scenes.Child(root, "WhiteOutTrigger", 0.5f, -3.3f);
		whiteOut.AddComponent<BoxCollider2D>().size = new Vector2(1f, 4f);
		whiteOut.AddComponent<WhiteOut>();
		GameObject umbrellaTrigger = Scenes.Child(root, "UmbrellaTrigger", -2f, -3.3f);
		// The umbrella trigger starts inactive. At x = -2 it sits ahead of the white-out trigger
		// on the boy's path, and it carries a WhiteOut component too.
		umbrellaTrigger.SetActive(false);
		umbrellaTrigger.AddComponent<BoxCollider2D>().size = new Vector2(1f, 4f);
		umbrellaTrigger.AddComponent<WhiteOut>();
		Scenes.Winds(Scenes.Child(root, "windManager", 0f, 0f).AddComponent<windManager>());

		OpeningAnimationPlayer player = root.AddComponent<OpeningAnimationPlayer>();
		player.fader = Scenes.Fader(gui);
		player.mainCharacter = skeleton;
		player.feather = Scenes.Child(null, "feather", 0f, 2f).AddComponent<Animator>();
		player.featherAura = Scenes.Child(null, "featherAura", 0f, 2f).AddComponent<ParticleSystem>();
		player.backgroundObject = background;
		player.umbrella = Scenes.Child(null, "umbrella", 0f, 3f).transform;
		player.umbrella.gameObject.AddComponent<Animator>();
		// The wake-up effect sits at the boy's starting spot and starts inactive.
		player.wakeupEff = Scenes.Child(null, "wakeupEff", -6f, -3.3f);
		player.wakeupEff.SetActive(false);
	}
}
