// Stand-in for the AdColony ad manager (AdColony): shows no ads; a video is "available" only when the host says so.
using System;
using UnityEngine;

public class ADCAdManager {
	static ADCAdManager instance;
	public static ADCAdManager Instance {
		get {
			if (instance == null) instance = new ADCAdManager();
			return instance;
		}
	}

	bool videoAvailable;

	public void SetVideoAvailable(bool available) {
		videoAvailable = available;
	}

	public bool CanShowAdVideo() {
		return videoAvailable;
	}

	public void ShowAdVideo(Action onFinished, Action onFailed) {
		if (videoAvailable) {
			videoAvailable = false;
			Debug.Log("[ad] video shown");
			onFinished();
		} else {
			Debug.Log("[ad] no video to show");
			onFailed();
		}
	}
}
