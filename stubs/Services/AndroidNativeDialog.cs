// Stand-in for the Android native dialog plugin (Android): prints the question and keeps the callbacks until the host answers.
using System;
using UnityEngine;

public class AndroidNativeDialog : MonoBehaviour {
	static AndroidNativeDialog instance;
	public static AndroidNativeDialog Instance { get { return instance; } }

	Action onYes, onNo;

	public void Awake() {
		if (!instance) instance = this;
	}

	public void ShowDialogWindow(string message, string yes, string no, Action onYes, Action onNo) {
		Debug.Log("[dialog] " + message + " (" + yes + " / " + no + ")");
		this.onYes = onYes;
		this.onNo = onNo;
	}

	public void Answer(bool yes) {
		Action answer = yes ? onYes : onNo;
		onYes = null;
		onNo = null;
		if (answer != null) {
			answer();
		}
	}
}
