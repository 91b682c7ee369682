// Stand-in for UnityEngine.Object (UnityEngine): identity, destroyed-as-null, Instantiate with serialized copies, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		static int nextId;
		static Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
		internal static List<Object> pendingDestroy = new List<Object>();

		int id = ++nextId;
		internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			if(IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o) { return this == (o as Object); }

		public override int GetHashCode() { return id; }

		public static void Destroy(Object o) {
			if(o) pendingDestroy.Add(o);
		}

		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o as GameObject;
			(g != null ? g : ((Component)o).gameObject).keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return EngineLoop.Live<T>().ToArray();
		}

		public static Object Instantiate(Object original) {
			Component c = original as Component;
			Transform t = c != null ? c.transform : ((GameObject)original).transform;
			return Clone(original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3 position, Quaternion rotation) {
			Component oc = original as Component;
			GameObject src = oc != null ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			EngineLoop.suppressAwake++;
			GameObject copy = CloneTree(src, map);
			foreach(KeyValuePair<Object, Object> p in map) {
				if(p.Key is Component) CopyFields(p.Key, p.Value, map);
			}
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			EngineLoop.suppressAwake--;
			EngineLoop.AwakeTree(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map) {
			GameObject c = new GameObject(g.name);
			c.tag = g.tag;
			c.layer = g.layer;
			c.active = g.active;
			map[g] = c;
			map[g.transform] = c.transform;
			for(int i = 1; i < g.components.Count; i++) map[g.components[i]] = c.Add(g.components[i].GetType());
			foreach(Transform child in g.transform.children) {
				Transform ct = CloneTree(child.gameObject, map).transform;
				ct.par = c.transform;
				c.transform.children.Add(ct);
			}
			return c;
		}

		// Unity's serialization rules: public or [SerializeField] fields of serializable types; engine types copy all their state.
		static List<FieldInfo> Fields(Type type) {
			List<FieldInfo> list;
			if(fieldCache.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for(Type t = type; t != typeof(Component) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) {
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serialized(f.FieldType)
						&& (t.Namespace == "UnityEngine" || f.IsPublic || f.IsDefined(typeof(SerializeField), false))) list.Add(f);
				}
			}
			fieldCache[type] = list;
			return list;
		}

		static bool Serialized(Type t) {
			// Nested arrays and lists pass this check here, though Unity does not serialize an
			// array or list whose elements are themselves arrays or lists.
			if(t.IsArray) return Serialized(t.GetElementType());
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || Custom(t);
		}

		static bool Custom(Type t) {
			return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			foreach(FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map) {
			// A null field stays null in the clone here, whereas Unity's serializer gives a null
			// field of a [Serializable] custom class a new default instance on Instantiate.
			if(v == null) return null;
			Object o = v as Object;
			if((object)o != null) {
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			if(t.IsArray) {
				Array a = (Array)((Array)v).Clone();
				for(int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if(v is IList) {
				IList l = (IList)Activator.CreateInstance(t);
				foreach(object e in (IList)v) l.Add(CopyValue(e, map));
				return l;
			}
			if(!Custom(t)) return v;
			object c = t.IsValueType ? v : Activator.CreateInstance(t, true);
			CopyFields(v, c, map);
			return c;
		}
	}
}
