/// <summary>
/// Holds the cleared-stage count; SendValues stores it as count plus "_cleared" under cleared_stage
/// and sends that category, and Reset zeroes it and clears all stored events.
/// </summary>
public class KPIValues
{
	public static int ClearedStage;

	public static void Reset() {
		ClearedStage = 0;
		KPILogger.ClearEvents();
	}

	public static void SendValues() {
		const string EVENT_ENUM_GUI = "cleared_stage";
		KPILogger.StoreEvent(EVENT_ENUM_GUI,
		                     "cleared_stage",
		                     ClearedStage + "_cleared");
		KPILogger.SendEvents(EVENT_ENUM_GUI);
	}
}
