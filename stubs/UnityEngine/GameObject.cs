// Stand-in for UnityEngine.GameObject (UnityEngine): components, activation, messages, lookups and prefab assets.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, keep, asset;
		internal readonly List<Component> components = new List<Component>();
		Transform tr;

		public GameObject(string name) {
			this.name = name;
			tr = (Transform)Add(typeof(Transform));
			EngineLoop.objects.Add(this);
		}

		public static GameObject CreatePrefab(string name) {
			GameObject g = new GameObject(name);
			g.asset = true;
			return g;
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (tr.par == null || tr.par.gameObject.activeInHierarchy); } }

		internal bool IsAsset {
			get {
				Transform t = tr;
				while(t.par != null) t = t.par;
				return t.gameObject.asset;
			}
		}

		internal bool Live { get { return !destroyed && activeInHierarchy && !IsAsset; } }

		/// <summary>
		/// Deactivating stops coroutines but calls no OnDisable, and activating calls no OnEnable,
		/// while Unity sends both.
		/// </summary>
		public void SetActive(bool value) {
			if(value == active) return;
			if(!value) {
				foreach(MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>()) mb.StopAllCoroutines();
			}
			active = value;
			if(value) EngineLoop.AwakeTree(this);
		}

		internal Component Add(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			T c = (T)Add(typeof(T));
			MonoBehaviour mb = c as MonoBehaviour;
			if(mb != null && EngineLoop.suppressAwake == 0 && Live) EngineLoop.Awaken(mb);
			return c;
		}

		public T GetComponent<T>() {
			foreach(Component c in components) {
				if(c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach(Component c in components) {
				if(c is T) list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> list = new List<T>();
			Collect(tr, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, List<T> list, bool all) {
			if(!all && !t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.GetComponents<T>());
			foreach(Transform child in t.children) Collect(child, list, all);
		}

		public void SendMessage(string methodName) {
			Send(methodName, null);
		}

		public void SendMessage(string methodName, object value) {
			Send(methodName, value);
		}

		/// <summary>
		/// The options are ignored here, so a missing receiver raises no error even with
		/// RequireReceiver, unlike Unity, which logs one.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) {
			Send(methodName, null);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			Send(methodName, value);
		}

		void Send(string methodName, object value) {
			if(!activeInHierarchy) return;
			foreach(MonoBehaviour mb in GetComponents<MonoBehaviour>()) EngineLoop.Call(mb, methodName, value);
		}

		/// <summary>
		/// Only the whole name is matched here, whereas Unity's Find also accepts a slash-separated
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach(GameObject g in EngineLoop.objects) {
				if(g.name == name && g.Live) return g;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			foreach(GameObject g in EngineLoop.objects) {
				if(g.tag == tag && g.Live) return g;
			}
			return null;
		}
	}
}
