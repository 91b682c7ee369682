/*
 * Debug overlay that watches the character's input handlers each frame and shows a rolling log of
 * hold and swipe events in a child label. A line is appended only when a handler index or the
 * horizontal direction changes. The oldest line is dropped once the count exceeds LOG_LENGTH.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIDebugInputLog : MonoBehaviour {
	public int LOG_LENGTH;
	
	private CharacterInput characterInput;
	private UILabel label;
	private List<string> log;
	
	/// <summary>
	/// -1 means no handler; these caches let only changes be logged.
	/// </summary>
	private int holdingIndex = -1;
	private int xInputIndex = -1;
	private int xInputDir = 0;

	public void Start() {
		characterInput = Character.Instance.GetComponent<CharacterInput>();
		label = GetComponentInChildren<UILabel>();
		log = new List<string>();
	}

	public void Update () {
		bool logChanged = false;
		if (holdingIndex != characterInput.HoldingHandlerIndex) {
			holdingIndex = characterInput.HoldingHandlerIndex;
			if (holdingIndex != -1) {
				appendLog(string.Format("{0}: HOLDING", holdingIndex));
				logChanged = true;
			}
		}
		// A direction change alone, such as 1 to -1 on the same handler, also logs a line.
		if (xInputIndex != characterInput.XInputHandlerIndex || xInputDir != characterInput.MovementInputX()) {
			xInputIndex = characterInput.XInputHandlerIndex;
			xInputDir = characterInput.MovementInputX();
			// A change back to -1 updates the cache but logs nothing.
			if (xInputIndex != -1) {
				appendLog(
					string.Format("{0}: SWIPE {1}", xInputIndex, 
						xInputDir == 1 ? "RIGHT" :
						xInputDir == -1 ? "LEFT" : "STATIONARY"
					)
				);
				logChanged = true;
			}
		}

		if (logChanged) {
			label.text = string.Join("\n", log.ToArray());
		}
	}

	private void appendLog(string logStr) {
		log.Add(logStr);
		if (log.Count > LOG_LENGTH) {
			log.RemoveAt(0);
		}
	}
}
