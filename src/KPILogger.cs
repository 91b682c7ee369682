/*
 * Static store of analytics events grouped by category, each a map of keys to string values.
 * StoreEvent collects them. SendEvents sends one category, or SendAllEvents sends every category,
 * through the service tracker. Sending leaves the store as it is; only ClearEvents empties it.
 */
using System.Collections.Generic;

public sealed class KPILogger
{
	private static Dictionary<string, Dictionary<string, string>> storedEvents 
		= new Dictionary<string, Dictionary<string, string>>();

	public static void StoreEvent(string category, string key, string value) {
		if (!storedEvents.ContainsKey(category)) {
			storedEvents.Add(category, new Dictionary<string, string>());
		}

		// Dictionary.Add throws ArgumentException when the key already exists in this category. A
		// key can be stored once until its category is cleared.
		storedEvents[category].Add(key, value);
		ConsoleLogger.Log("[KPI LOGGER] STORING EVENT: " + category + " : " 
		                  + key + " : " + value);
	}

	public static void StoreEvent(string category, string key, int value) {
		StoreEvent(category, key, value.ToString());
	}

	public static void StoreEvent(string category, string key, float value) {
		// float.ToString uses the current culture, so the decimal separator can differ between
		// devices.
		StoreEvent(category, key, value.ToString());
	}

	public static void ClearEvents() {
		foreach (var pair in storedEvents) {
			storedEvents[pair.Key].Clear();
		}
		// After each inner map is emptied, the categories themselves are removed.
		storedEvents.Clear();
		ConsoleLogger.Log("[KPI LOGGER] CLEARING EVENTS");
	}

	public static void ClearEvents(string category) {
		if (storedEvents.ContainsKey(category)) {
			// The emptied category stays in the store, so SendEvents for it still finds it and
			// sends an empty map.
			storedEvents[category].Clear();
		}
		ConsoleLogger.Log("[KPI LOGGER] CLEARING EVENTS: " + category);
	}

	public static void SendAllEvents() {
		foreach (var pair in storedEvents) {
			GreeServiceTracker.ServiceTracker.LogCustomEvent(pair.Key,
			                                                 pair.Value);
		}
		ConsoleLogger.Log("[KPI LOGGER] SENDING ALL STORED EVENTS");
	}

	public static void SendEvents(string category) {
		// The indexer throws KeyNotFoundException for a category that was never stored or was
		// removed by ClearEvents.
		GreeServiceTracker.ServiceTracker.LogCustomEvent(category,
		                                                 storedEvents[category]);
		ConsoleLogger.Log("[KPI LOGGER] SENDING STORED EVENTS: " + category);
	}
}
