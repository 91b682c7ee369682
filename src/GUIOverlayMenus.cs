/*
 * Owns the pause panel, film grain and progress display under this object. Init finds them by
 * child name and initialises the progress display, so it must run before any other method. Showing
 * or hiding pause also shows or hides the grain.
 */
using UnityEngine;

public class GUIOverlayMenus : MonoBehaviour
{
	private GameObject pause;
	private GUIFilmGrain filmGrain;
	private GUIProgressDisplay progressDisplay;

	public void Init() {
		pause = transform.FindChild("Pause").gameObject;
		filmGrain = transform.FindChild("FilmGrain").GetComponent<GUIFilmGrain>();
		progressDisplay = transform.FindChild("ProgressDisplay").GetComponent<GUIProgressDisplay>();
		progressDisplay.Init();
	}

	public void ShowPause() {
		ShowGrain();
		pause.SetActive(true);
	}

	public void HidePause() {
		HideGrain();
		pause.SetActive(false);
	}

	public void ShowProgressDisplay() {
		progressDisplay.Show();
	}

	public void ShowGrain() {
		filmGrain.gameObject.SetActive(true);
	}

	public void HideGrain() {
		filmGrain.gameObject.SetActive(false);
	}
}
