// StageSelectScene: the carousel and its card prefab, the cursor, film grain and background flicker.
using UnityEngine;

public static class StageSelectScene
{
	public static void Build() {
		Scenes.MainCamera(0f, 0f, 5f);

		GameObject gui = Scenes.UIRoot("GUIStageSelect");
		gui.AddComponent<GUIStageSelect>();
		GameObject background = Scenes.Child(gui, "Background", 0f, 0f);
		background.AddComponent<UI2DSprite>();
		background.AddComponent<GUIBackgroundFlicker>();
		// The cursor sits 300 UI pixels below the centre of the GUI root.
		GameObject cursor = Scenes.Child(gui, "Cursor", 0f, -300f);

		GameObject grain = Scenes.Child(null, "FilmGrain", 0f, 0f);
		grain.AddComponent<MeshRenderer>();
		// Three 64 by 64 textures fill the film grain component's texture list.
		grain.AddComponent<StageSelectFilmGrain>().GRAIN_TEXTURES = new Texture[] {
			new Texture2D(64, 64), new Texture2D(64, 64), new Texture2D(64, 64)
		};

		// This prefab is the card the carousel clones once per stage. Its 6-unit-wide collider is
		// narrower than the carousel's 7-unit spacing, so neighbouring cards leave a gap between
		// them.
		GameObject card = GameObject.CreatePrefab("StageSelectItem");
		card.AddComponent<SpriteRenderer>();
		card.AddComponent<BoxCollider2D>().size = new Vector2(6f, 3.4f);
		card.AddComponent<StageSelectItem>();
		Scenes.Child(card, "UnfocusedFilter", 0f, 0f).AddComponent<SpriteRenderer>();
		GameObject button = Scenes.Child(card, "CutsceneButton", 0f, -2.3f);
		// The cutscene button under each card starts inactive.
		button.SetActive(false);
		button.AddComponent<SpriteRenderer>();
		button.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.6f);
		button.AddComponent<StageSelectCutsceneButton>();

		StageSelectCarousel carousel = Scenes.Child(null, "StageSelectCarousel", 0f, 0f).AddComponent<StageSelectCarousel>();
		carousel.ITEM_PREFAB = card;
		// The cursor component is added here, and the carousel places it from its focus.
		carousel.CURSOR = cursor.AddComponent<GUIStageSelectCursor>();
	}
}
