/*
 * Turns the shared touch handlers into character input. Diving is true while any finger holds
 * still off the GUI. Horizontal movement comes from the first finger dragging off the GUI. Each
 * swipe that is not on the GUI becomes a wind flick in its direction.
 */
using UnityEngine;

public class CharacterInput : MonoBehaviour {

	public int HoldingHandlerIndex {
		get { return findHandler(true); }
	}

	public int XInputHandlerIndex {
		get { return findHandler(false); }
	}

	// 指がGUIの上にない、ホールド中(またはドラッグ中)のハンドラ
	private int findHandler(bool holding) {
		TouchHandler[] handlers = TouchManager.Instance.TouchHandlers;
		for(int i = 0; i < handlers.Length; i++) {
			// The lowest matching index wins, and -1 means no handler matches.
			if((holding ? handlers[i].Holding : handlers[i].Dragging) && !handlers[i].TouchedGUI()) return i;
		}
		return -1;
	}

	public void Update() {
		foreach(TouchHandler handler in TouchManager.Instance.TouchHandlers) {
			if(handler.Swiped && !handler.TouchedGUI()) {
				windManager.Instance.FlickToWind(handler.DirectionX);
			}
		}
	}

	public bool Diving() {
		return HoldingHandlerIndex != -1;
	}

	public int MovementInputX() {
		int index = XInputHandlerIndex;
		if(index == -1) return 0;
		return TouchManager.Instance.TouchHandlers[index].DirectionX;
	}
}
