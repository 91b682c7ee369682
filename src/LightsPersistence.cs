/*
 * Keeps progress in PlayerPrefs under fixed keys. Each property reads or writes PlayerPrefs
 * directly, and every one of them reads 0 when unset. Save flushes the values to storage. Continue
 * data exists whenever the last achieved wave is above 0, and ResetContinueData clears it.
 */
using UnityEngine;

public sealed class LightsPersistence
{
	private static LightsPersistence instance = new LightsPersistence();

	public static LightsPersistence Instance {
		get { return instance; }
	}

	public bool ClearedTutorial {
		// The flag is stored as 1 or 0, and any other stored number reads as false.
		get { return PlayerPrefs.GetInt("ClearedTutorial", 0) == 1; }
		set { PlayerPrefs.SetInt("ClearedTutorial", value ? 1 : 0); }
	}

	public int ClearedStages {
		get { return PlayerPrefs.GetInt("ClearedStages", 0); }
		set { PlayerPrefs.SetInt("ClearedStages", value); }
	}

	public int LastPlayedStage {
		get { return PlayerPrefs.GetInt("LastPlayedStage", 0); }
		set { PlayerPrefs.SetInt("LastPlayedStage", value); }
	}

	public int LastAchievedWaveId {
		get { return PlayerPrefs.GetInt("LastAchievedWaveId", 0); }
		set { PlayerPrefs.SetInt("LastAchievedWaveId", value); }
	}

	public int LastGainItemCnt {
		get { return PlayerPrefs.GetInt("LastGainItemCnt", 0); }
		set { PlayerPrefs.SetInt("LastGainItemCnt", value); }
	}

	public void AddLastGainItemCnt(int count) {
		// Reads the stored count and writes back the sum. For example, 3 plus 2 stores 5.
		LastGainItemCnt += count;
	}

	public bool IsContinue() {
		return LastAchievedWaveId > 0;
	}

	public void ResetContinueData() {
		LastAchievedWaveId = 0;
		LastGainItemCnt = 0;
	}

	public void Save() {
		PlayerPrefs.Save();
	}
}
