// Stand-in for NGUI's button and event delegates (NGUI): a click runs the button's onClick list.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate {
	public delegate void Callback();

	Callback callback;

	public EventDelegate(Callback callback) { this.callback = callback; }

	/// <summary>
	/// Duplicates allowed; NGUI returns an existing equal entry.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback) {
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate del in list.ToArray()) {
			del.callback();
		}
	}
}

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public void OnClick() {
		if (enabled) {
			EventDelegate.Execute(onClick);
		}
	}
}
