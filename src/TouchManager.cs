/*
 * A singleton, created on first access and kept across scene loads, that feeds five TouchHandlers
 * from Input.touches every frame, matching fingerId 0 to 4 to handler index.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
	private const int HANDLER_COUNT = 5;

	private static TouchManager instance;

	public static TouchManager Instance {
		get {
			if (!instance) {
				var go = new GameObject("TouchManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<TouchManager>();
			}
			return instance;
		}
	}

	private TouchHandler[] touchHandlers;

	public TouchHandler[] TouchHandlers {
		get { return touchHandlers; }
	}

	public void Awake() {
		touchHandlers = new TouchHandler[HANDLER_COUNT];
		for (int i = 0; i < HANDLER_COUNT; i++) {
			touchHandlers[i] = new TouchHandler();
		}
	}

	public void Update() {
		for (int i = 0; i < HANDLER_COUNT; i++) {
			var down = false;
			// A finger with no touch this frame is updated as up at its last position, so its
			// handler sees a release there.
			var position = touchHandlers[i].Position;
			for (int j = 0; j < Input.touchCount; j++) {
				var touch = Input.GetTouch(j);
				// Touches with fingerId 5 or higher match no handler and are ignored.
				if (touch.fingerId != i) continue;
				down = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
				position = touch.position;
			}
			touchHandlers[i].UpdateTouch(down, position);
		}
	}
}
