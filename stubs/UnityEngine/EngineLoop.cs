// Stand-in for Unity's player loop, Time and Application (UnityEngine): frames, messages and scene loads run by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class EngineLoop {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int suppressAwake;
		internal static bool busy;
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		public static void Frame() {
			bool was = busy;
			busy = true;
			Time.frameCount++;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.now += Time.deltaTime;
			Time.unscaledNow += Time.unscaledDeltaTime;
			foreach(MonoBehaviour mb in Live<MonoBehaviour>()) {
				if(!mb.started && mb.awakened && mb.enabled && mb.go.activeInHierarchy) {
					mb.started = true;
					IEnumerator routine = Call(mb, "Start", null) as IEnumerator;
					if(routine != null) mb.StartCoroutine(routine);
				}
			}
			// Bodies only move by their velocity here, with no gravity, forces or collision
			// response, all of which Unity's Rigidbody2D applies.
			foreach(Rigidbody2D body in Live<Rigidbody2D>()) body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			Physics2D.SendTriggers();
			// No FixedUpdate is sent here, unlike Unity, which calls it on a fixed timestep.
			Run("Update");
			foreach(MonoBehaviour mb in Live<MonoBehaviour>()) mb.RunCoroutines();
			foreach(Component c in Live<Component>()) {
				if(c.go.activeInHierarchy) c.Tick();
			}
			Run("LateUpdate");
			Renderer.UpdateVisibility();
			while(Object.pendingDestroy.Count > 0) {
				Object o = Object.pendingDestroy[0];
				Object.pendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			LoadPending();
			Input.EndFrame();
			busy = was;
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Ceiling(seconds * 60f - 0.001f);
			for(int i = 0; i < frames; i++) Frame();
		}

		public static void Reset() {
			foreach(GameObject g in objects.ToArray()) {
				if(g.transform.par == null) DestroyNow(g);
			}
			foreach(GameObject g in objects) g.destroyed = true;
			objects.Clear();
			Object.pendingDestroy.Clear();
			Physics2D.touching.Clear();
			Time.now = Time.unscaledNow = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.deltaTime = Time.unscaledDeltaTime;
			Input.Clear();
			Random.Reseed();
			Application.HasQuit = false;
			Application.loadedLevelName = "";
			Application.pending = null;
			suppressAwake = 0;
			busy = false;
		}

		static void Run(string message) {
			foreach(MonoBehaviour mb in Live<MonoBehaviour>()) {
				if(mb.started && mb.enabled && mb.go.activeInHierarchy) Call(mb, message, null);
			}
		}

		internal static List<T> Live<T>() {
			List<T> list = new List<T>();
			foreach(GameObject g in objects) {
				if(g.Live) list.AddRange(g.GetComponents<T>());
			}
			return list;
		}

		internal static void LoadPending() {
			bool was = busy;
			busy = true;
			while(Application.pending != null) {
				string name = Application.pending;
				Application.pending = null;
				foreach(GameObject g in objects.ToArray()) {
					if(!g.destroyed && g.transform.par == null && !g.asset && !g.keep) DestroyNow(g);
				}
				Application.loadedLevelName = name;
				suppressAwake++;
				if(Application.SceneBuilder != null) Application.SceneBuilder(name);
				suppressAwake--;
				foreach(GameObject g in objects.ToArray()) {
					foreach(MonoBehaviour mb in g.GetComponents<MonoBehaviour>()) {
						if(!mb.awakened && g.Live) Awaken(mb);
					}
				}
			}
			busy = was;
		}

		internal static void AwakeTree(GameObject g) {
			if(suppressAwake > 0 || !g.Live) return;
			foreach(MonoBehaviour mb in g.GetComponentsInChildren<MonoBehaviour>()) {
				if(!mb.awakened && !mb.destroyed && mb.go.activeInHierarchy) Awaken(mb);
			}
		}

		internal static void Awaken(MonoBehaviour mb) {
			mb.awakened = true;
			Call(mb, "Awake", null);
		}

		internal static void DestroyNow(Object o) {
			if(o.destroyed) return;
			GameObject g = o as GameObject;
			if(g != null) {
				foreach(MonoBehaviour mb in g.GetComponentsInChildren<MonoBehaviour>(true)) Finish(mb);
				if(g.transform.par != null) g.transform.par.children.Remove(g.transform);
				foreach(Transform t in g.GetComponentsInChildren<Transform>(true)) {
					objects.Remove(t.go);
					t.go.destroyed = true;
					foreach(Component c in t.go.components) c.destroyed = true;
				}
				return;
			}
			Component k = o as Component;
			if(k is Transform) return;
			if(k is MonoBehaviour) Finish((MonoBehaviour)k);
			if(k != null) k.go.components.Remove(k);
			o.destroyed = true;
		}

		static void Finish(MonoBehaviour mb) {
			mb.StopAllCoroutines();
			if(mb.awakened) Call(mb, "OnDestroy", null);
		}

		// Messages are found by name on the type and its bases, private ones included, as Unity does.
		internal static object Call(MonoBehaviour mb, string name, object arg) {
			Dictionary<string, MethodInfo> found;
			Type type = mb.GetType();
			if(!methods.TryGetValue(type, out found)) methods[type] = found = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if(!found.TryGetValue(name, out m)) {
				for(Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach(MethodInfo i in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if(m == null && i.Name == name && i.GetParameters().Length <= 1) m = i;
					}
				}
				found[name] = m;
			}
			if(m == null) return null;
			try {
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch(Exception e) {
				Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
			}
			return null;
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		static float delta = 1f / 60f;
		internal static double now, unscaledNow;
		internal static int frameCount;

		public static float deltaTime { get { return delta; } internal set { delta = value; } }
		/// <summary>
		/// Every frame lasts exactly 1/60 s here, whereas Unity measures the real time each frame
		/// took.
		/// </summary>
		public static float unscaledDeltaTime { get { return 1f / 60f; } }
		public static float time { get { return (float)now; } }
	}

	public static class Application {
		public static Action<string> SceneBuilder;
		internal static string pending;
		static string level = "";

		public static string loadedLevelName { get { return level; } internal set { level = value; } }
		public static bool HasQuit { get; internal set; }
		/// <summary>
		/// This always returns Japanese here, whereas Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }

		public static void LoadLevel(string name) {
			pending = name;
			if(!EngineLoop.busy) EngineLoop.LoadPending();
		}

		public static void Quit() {
			// This only sets HasQuit, whereas Unity's Quit shuts the player down.
			HasQuit = true;
		}
	}
}
