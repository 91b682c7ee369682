using UnityEngine;

public class CharacterInput : MonoBehaviour {

	public int HoldingHandlerIndex {
		get {
			TouchHandler[] handlers = TouchManager.Instance.TouchHandlers;
			for(int i = 0; i < handlers.Length; i++) {
				if(handlers[i].Holding && !handlers[i].TouchedGUI()) return i;
			}
			return -1;
		}
	}

	public int XInputHandlerIndex {
		get {
			TouchHandler[] handlers = TouchManager.Instance.TouchHandlers;
			for(int i = 0; i < handlers.Length; i++) {
				if(handlers[i].Dragging && !handlers[i].TouchedGUI()) return i;
			}
			return -1;
		}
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
