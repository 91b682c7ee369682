// Stand-in for UnityEngine.Transform (UnityEngine): a 2D hierarchy with position, z-rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Only a z angle is kept, so x and y rotation given to rotation, eulerAngles or Rotate is
	/// dropped, unlike Unity, which keeps full 3D rotation.
	/// </summary>
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		float angle;
		[System.NonSerialized] internal Transform par;
		internal readonly List<Transform> children = new List<Transform>();

		float WorldAngle { get { return par == null ? angle : par.WorldAngle + angle; } }

		public Vector3 position {
			get { return par == null ? localPosition : par.position + Rotate(Vector3.Scale(localPosition, par.lossyScale), par.WorldAngle); }
			set {
				if(par == null) {
					localPosition = value;
					return;
				}
				Vector3 p = Rotate(value - par.position, -par.WorldAngle), s = par.lossyScale;
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		static Vector3 Rotate(Vector3 v, float degrees) {
			if(degrees == 0f) return v;
			float c = Mathf.Cos(degrees * Mathf.Deg2Rad), s = Mathf.Sin(degrees * Mathf.Deg2Rad);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(0f, 0f, WorldAngle); }
			set { angle = value.eulerAngles.z - (par == null ? 0f : par.WorldAngle); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale { get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); } }

		// Like Unity's setter: the world position, rotation and scale stay.
		public Transform parent {
			get { return par; }
			set {
				if((object)value == par) return;
				Vector3 p = position, s = lossyScale;
				float a = WorldAngle;
				if(par != null) par.children.Remove(this);
				par = value;
				if(par != null) {
					par.children.Add(this);
					Vector3 ps = par.lossyScale;
					s = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
					a -= par.WorldAngle;
				}
				localScale = s;
				angle = a;
				position = p;
				EngineLoop.AwakeTree(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Matches only direct children by exact name, unlike Unity, which also follows
		/// slash-separated paths.
		/// </summary>
		public Transform Find(string name) {
			foreach(Transform c in children) {
				if(c.name == name) return c;
			}
			return null;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Rotate(float x, float y, float z) { angle += z; }
	}
}
