/*
 * Base for GUI screens that passes every fade call to a GUIScreenFader found on this object or its
 * children. Init caches that fader, so it must run before any fade method, because each of them
 * uses screenFader directly.
 */
using UnityEngine;

public abstract class GUIBase : MonoBehaviour
{
	protected GUIScreenFader screenFader;

	public virtual void Init() {
		// GetComponentInChildren returns null when no fader exists. After that, every fade call
		// below raises a NullReferenceException.
		screenFader = GetComponentInChildren<GUIScreenFader>();
	}

	#region Screen Fading
	public void FadeIn(System.Action onFaded = null) {
		screenFader.FadeIn(onFaded);
	}
	
	public void FadeOut(System.Action onFaded = null) {
		screenFader.FadeOut(onFaded);
	}
	
	public void FadeIn(float ms, System.Action onFaded = null) {
		screenFader.FadeIn(ms, onFaded);
	}
	
	public void FadeOut(float ms, System.Action onFaded = null) {
		screenFader.FadeOut(ms, onFaded);
	}
	
	public void SnapFadeIn() {
		screenFader.SnapIn();
	}
	
	public void SnapFadeOut() {
		screenFader.SnapOut();
	}
	
	public void SetFadeColor(Color color) {
		screenFader.SetColor(color);
	}
	
	public void ResetFadeColor() {
		screenFader.ResetColor();
	}
	#endregion
}
