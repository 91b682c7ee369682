// Stand-in for the GREE analytics tracker (GREE): prints each event instead of sending it.
using System.Collections.Generic;
using UnityEngine;

namespace GreeServiceTracker {
	public static class ServiceTracker {
		public static void LogCustomEvent(string category, Dictionary<string, string> values) {
			string line = "[analytics] " + category;
			foreach (KeyValuePair<string, string> pair in values) {
				line += " " + pair.Key + "=" + pair.Value;
			}
			Debug.Log(line);
		}
	}
}
