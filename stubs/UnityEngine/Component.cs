// Stand-in for Component, Behaviour, MonoBehaviour and coroutines (UnityEngine): scripts attached to GameObjects.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		// Per-frame work of engine components (animators, particles).
		internal virtual void Tick() { }
	}

	public class Behaviour : Component {
		/// <summary>
		/// This is a plain field here, so changing it calls no OnEnable or OnDisable, which Unity's
		/// enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal double waitUntil;
		internal Coroutine waitFor;
	}

	public class MonoBehaviour : Behaviour {
		[System.NonSerialized] internal bool awakened, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine();
			c.routine = routine;
			coroutines.Add(c);
			Step(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)EngineLoop.Call(this, methodName, null));
		}

		public void StopCoroutine(IEnumerator routine) {
			foreach(Coroutine c in coroutines.ToArray()) {
				if(c.routine == routine) Stop(c);
			}
		}

		public void StopAllCoroutines() {
			foreach(Coroutine c in coroutines.ToArray()) Stop(c);
		}

		void Stop(Coroutine c) {
			c.done = true;
			coroutines.Remove(c);
		}

		internal void Step(Coroutine c) {
			c.frame = Time.frameCount;
			c.waitFor = null;
			try {
				if(c.routine.MoveNext()) {
					WaitForSeconds w = c.routine.Current as WaitForSeconds;
					c.waitUntil = w != null ? Time.now + w.seconds : 0;
					c.waitFor = c.routine.Current as Coroutine;
					return;
				}
			} catch(System.Exception e) {
				Debug.LogException(e);
			}
			Stop(c);
		}

		internal void RunCoroutines() {
			foreach(Coroutine c in coroutines.ToArray()) {
				if(!go.activeInHierarchy) return;
				if(!c.done && c.frame != Time.frameCount && Time.now + 1e-5 >= c.waitUntil && (c.waitFor == null || c.waitFor.done)) Step(c);
			}
		}
	}
}
