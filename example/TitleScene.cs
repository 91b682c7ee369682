// TitleScene: the title with its prefabs, the GUI root with the fader and the tap label.
using UnityEngine;

public static class TitleScene
{
	public static void Build() {
		Scenes.MainCamera(0f, 0f, 5f);

		Title title = new GameObject("Title").AddComponent<Title>();
		title.HOCKEYAPP_PREFAB_IOS = GameObject.CreatePrefab("HockeyAppIOS");
		title.HOCKEYAPP_PREFAB_ANDROID = GameObject.CreatePrefab("HockeyAppAndroid");
		title.ANDROID_NATIVE_DIALOG_PREFAB = GameObject.CreatePrefab("AndroidNativeDialog");
		title.ANDROID_NATIVE_DIALOG_PREFAB.AddComponent<AndroidNativeDialog>();

		GameObject gui = Scenes.UIRoot("GUITitle");
		gui.AddComponent<GUITitle>();
		Scenes.Label(gui, "TapLabel", 0f, -200f, "TITLE_TAP");
	}
}
