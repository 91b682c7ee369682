// Stand-in for Unity's small services (UnityEngine): PlayerPrefs, Debug, LayerMask, attributes, WaitForSeconds, Material.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class PlayerPrefs {
		static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { int v; return prefs.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		/// <summary>
		/// This does nothing, so values live only in memory for this process, unlike Unity, which
		/// writes PlayerPrefs to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Debug {
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Out.WriteLine("ERROR: " + message); }
		public static void LogException(Exception exception) { Console.Out.WriteLine(exception); }
	}

	public struct LayerMask {
		/// <summary>
		/// The layer names are fixed here rather than read from the project's settings as in Unity.
		/// </summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Ground", "Item", "Obstacle", "Player" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] ?? "" : ""; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum SystemLanguage { Japanese, English, Unknown }

	public class Material : Object {
		public Texture mainTexture { get; set; }
	}
}
