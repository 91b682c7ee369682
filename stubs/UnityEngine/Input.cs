// Stand-in for Unity's input (UnityEngine): touches and keys that the host sets, and the screen size.
using System.Collections.Generic;

namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Minus = 45,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Equals = 61,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public static class Input {
		static List<Touch> touchList = new List<Touch>();
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();

		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }

		public static void SetTouch(int fingerId, TouchPhase phase, Vector2 position) {
			Touch t = new Touch();
			t.fingerId = fingerId;
			t.phase = phase;
			t.position = position;
			int i = touchList.FindIndex(delegate(Touch o) { return o.fingerId == fingerId; });
			if(i < 0) {
				touchList.Add(t);
			} else {
				t.deltaPosition = position - touchList[i].position;
				touchList[i] = t;
			}
		}

		public static void SetKey(KeyCode key, bool down) {
			if(down && held.Add(key)) pressed.Add(key);
			if(!down && held.Remove(key)) released.Add(key);
		}

		internal static void EndFrame() {
			touchList.RemoveAll(delegate(Touch o) { return o.phase == TouchPhase.Ended || o.phase == TouchPhase.Canceled; });
			for(int i = 0; i < touchList.Count; i++) {
				Touch t = touchList[i];
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				touchList[i] = t;
			}
			pressed.Clear();
			released.Clear();
		}

		internal static void Clear() {
			touchList.Clear();
			held.Clear();
			EndFrame();
		}
	}

	public static class Screen {
		/// <summary>
		/// The screen starts at a fixed 1280 by 720 here rather than the display's own size.
		/// </summary>
		static int w = 1280, h = 720;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		/// <summary>
		/// This takes effect at once and ignores fullscreen, whereas Unity switches the resolution
		/// only after the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; }
	}
}
