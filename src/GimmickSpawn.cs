/*
 * Spawns and scrolls the stage's wave prefabs, laying them end to end from a spawn cursor and
 * attaching itemList entries by wave index. UpdateScroll moves every child wave left and spawns
 * the next wave when the cursor nears the view. It also destroys waves left far behind and detects
 * stage completion. Progress combines scrolled distance, character x and, on a continued run, the
 * widths of waves already achieved. getCurrentWaveId maps Progress back to a wave index so pickups
 * are counted per wave. A static Instance exposes the first component started.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickSpawn : MonoBehaviour {
	/// <summary>
	/// Placement of one item prefab: spawnedNum is the wave index it belongs to, and pos is its
	/// offset from that wave's left edge.
	/// </summary>
	[System.Serializable]
	public struct Item {
		public int spawnedNum;
		public Vector2 pos;
		public GameObject prefab;
	}

	[SerializeField]
	public GameObject[] waves;

	private int stageGimmickNum;
	private float spawnPos;
	private int spawnedNum;
	[SerializeField]
	private bool isEndless;
	private GameObject character;

	[SerializeField]
	public List<Item> itemList;

	private float progress;
	private float stageWidth;

	private static GimmickSpawn instance = null;
	public const int STAGE_RATE_DIVISIONS = 10;
	public const float STAGE_RATE = 1f / STAGE_RATE_DIVISIONS;
	/// <summary>
	/// Pickup counts indexed by wave; allocated in Start, so IncrementGainItemCnt must run after
	/// Start.
	/// </summary>
	private int[] gainItemCntArray;

	public bool IsEndless {
		set { isEndless = value; }
	}
	public static GimmickSpawn Instance {
		get { return instance; }
	}
	public float Progress {
		get { 
			float endlessWidth = 0.0f;
			// Example: with LastAchievedWaveId 2, the widths of waves 0 and 1 are added, so a
			// continued run reports distance from the stage's true start.
			if (LightsPersistence.Instance.LastAchievedWaveId > 0) {
				endlessWidth = getTotalWidthByWaveId(LightsPersistence.Instance.LastAchievedWaveId - 1);
			}
			return progress + Character.Instance.transform.position.x + endlessWidth; 
		}
	}
	public float StageWidth {
		get { return stageWidth; }
	}

	public void IncrementGainItemCnt() {
		gainItemCntArray [getCurrentWaveId ()]++;
	}

	public int getLastGainItemCnt() {
		// Sums only the waves before the current one; the wave in progress is excluded.
		int result = 0;
		int lastAchievedWaveId = getCurrentWaveId ();
		for (int i = 0; i < lastAchievedWaveId; i++) {
			result += gainItemCntArray [i];
		}

		return result;
	}

	public int getTotalGainItemCnt() {
		int result = 0;
		for (int i = 0; i < gainItemCntArray.Length; i++) {
			result += gainItemCntArray [i];
		}

		// Adds the count saved from an earlier session.
		return result + LightsPersistence.Instance.LastGainItemCnt;
	}

	/// <summary>
	/// Width the view is taken to span; the stage origin is shifted right by half of it.
	/// </summary>
	private readonly float CameraWidth = 32f;
	/// <summary>
	/// Last wave chosen in endless mode, so no wave is picked twice in a row.
	/// </summary>
	private int prevWaveId = -1;

	void Start() {
		// Only the first started component becomes Instance.
		if (!instance) {
			instance = this;
		}

		Vector3 pos = transform.position;
		pos += new Vector3(CameraWidth/2, 0, 0);
		transform.position = pos;
		stageGimmickNum = waves.Length;

		// stageWidth ends up as the left x of the last wave: the start x plus the widths of every
		// wave but the last.
		stageWidth = pos.x;
		for(int i = 0; i < stageGimmickNum-1; i++) {
			stageWidth += waves[i].GetComponent<Wave>().width;
		}

		// 再開の場合は最後に到達していたウェーブから
		if (LightsPersistence.Instance.IsContinue())
		{
			SetInitWave (LightsPersistence.Instance.LastAchievedWaveId);
		}
		else if (TutorialManager.Instance != null)
		{
			SetInitWave (0);
		}
		else
		{
			SetInitWave (0);
		}

		gainItemCntArray = new int[waves.Length];

		// Found by name; UpdateScroll compares its x against wave edges.
		character = GameObject.Find ("Character");
	}

	public void SetInitWave(int _spawnedNum = 0) {
		// Starting at _spawnedNum lets a continued run resume at the saved wave.
		spawnedNum = _spawnedNum;
		spawnPos = transform.position.x;

		// Fills one camera width: with CameraWidth 32 and waves 29 wide, waves go at offsets 0 and
		// 29, then the cursor at 58 ends the loop. The loop also stops after the last wave.
		while(spawnPos < CameraWidth+transform.position.x) {
			int waveId = getWaveId();
			if (waves[waveId] == null) {
				ConsoleLogger.LogError("checkpoint error");
				return;
			}
			GameObject wave = (GameObject)Instantiate(waves[waveId], new Vector3(spawnPos, 0, 0), Quaternion.identity);
			wave.transform.parent = transform;
			wave.GetComponent<Wave>().SetSpawnedNum(waveId);
			foreach (Item item in getSpawnedItemList(waveId)) {
				GameObject itemObj = (GameObject)Instantiate(item.prefab,  new Vector3(spawnPos + item.pos.x, item.pos.y, 0), Quaternion.identity);
				itemObj.transform.parent = wave.transform;
			}

			spawnPos += wave.GetComponent<Wave>().width;

			spawnedNum++;
			if(spawnedNum >= stageGimmickNum) {
				break;
			}
		}
	}

	/// <summary>
	/// 現在出現してるWaveのIDを返す
	/// </summary>
	/// <returns>The current wave identifier.</returns>
	public int getCurrentWaveId() {
		float width = 0;
		// Defaults to the last wave when Progress lies beyond all the others.
		int id = stageGimmickNum-1;
		for(int i = 0; i < stageGimmickNum-1; i++) {
			width += waves[i].GetComponent<Wave>().width;
			// Subtracting half the camera width undoes the shift made in Start. Example: widths 29
			// and 29 with Progress-16 at 40 pass wave 0 and stop at wave 1.
			if(Progress - CameraWidth/2 <= width) {
				id = i;
				break;
			}
		}

		return id;
	}

	/// <summary>
	/// 指定したWaveId(IDは0スタート)分までのwidthの総和を返す
	/// </summary>
	/// <returns>The total width by wave identifier.</returns>
	/// <param name="waveId">Wave identifier.</param>
	public float getTotalWidthByWaveId(int waveId) {
		float width = 0;
		// Inclusive of waveId, so 0 returns the first wave's width.
		for(int i = 0; i <= waveId; i++) {
			width += waves[i].GetComponent<Wave>().width;
		}

		return width;
	}

	int getWaveId() {
		// Ordered mode returns spawnedNum in sequence; endless mode picks uniformly among every
		// wave except prevWaveId.
		if (!isEndless) {
			return spawnedNum;
		} else {
			List<int> indexList = new List<int>();
			for(int i = 0; i < waves.Length; i++) {
				if(i == prevWaveId) continue;
				indexList.Add(i);
			}
			int rand = Random.Range(0, indexList.Count);
			prevWaveId = indexList[rand];
			return prevWaveId;
		}
	}

	public void UpdateScroll(float x) {
		// The cursor is kept in scrolled space, so it moves left with the waves.
		spawnPos -= x;

		// Spawns at most one wave per call, once the cursor is within 1.5 camera widths (48 with
		// width 32).
		if(spawnedNum < stageGimmickNum && spawnPos < CameraWidth*1.5) {
			spawnGimmick();
		}

		bool allDelete = false;
		Wave[] waveList = GetComponentsInChildren <Wave>();
		foreach(Wave wave in waveList) {
			wave.transform.position -= new Vector3(x, 0, 0);

			if(wave.isEnd) {
				// An end wave whose right edge comes within one unit of the screen's right edge
				// triggers stage completion.
				if(wave.transform.position.x + wave.width < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width,0)).x + 1.0f) {	// 最後まですっからかんになったら
					BgManager.Instance.IsScroll = false;
					GameManager.Instance.StageComplete (GameObject.FindGameObjectWithTag ("EndPosition").transform.position);
				}
			}

			// Waves whose right edge is more than a camera width left of the origin are destroyed.
			if(wave.transform.position.x + wave.width < -CameraWidth) {
				Destroy(wave.gameObject);
			}

			// 全部の地形を読み終わったら
			if(spawnedNum >= stageGimmickNum) {
				// 全部壊し終わったかどうかの判定を開始
				if(character.transform.position.x > wave.transform.position.x + wave.width) {
					allDelete = true;
				}
				else {
					allDelete = false;
				}

			} else {
				allDelete = false;
			}

			if(wave.isEnd) {
				if (character.transform.position.x > wave.transform.position.x) {
					allDelete = true;
				}
			}
		}

		// Until allDelete holds, progress accumulates the scroll. Once it holds, progress stops,
		// and a tutorial, if present, is told the stage is complete.
		if(allDelete) {
			if(TutorialManager.Instance != null)
				TutorialManager.Instance.StageComplete();
		} else {
			progress += x;
		}
	}

	/// <summary>
	/// Places the next wave at the cursor and clears the front landmark background at that x when
	/// the wave asks. On an end wave it tells the background manager, then attaches the wave's
	/// items and advances the cursor and count.
	/// </summary>
	void spawnGimmick() {
		int waveId = getWaveId();
		GameObject wave = (GameObject)Instantiate(waves[waveId], new Vector3(spawnPos, 0, 0), Quaternion.identity);
		Wave waveComponent = wave.GetComponent<Wave> ();
		waveComponent.SetSpawnedNum(spawnedNum);
		if(waveComponent.isNotFrontBg) {
			GameObject.Find ("Front").GetComponent<BgFront> ().DestroyEndLandmarkBg (spawnPos);
		}
		if(waveComponent.isEnd) {
			BgManager.Instance.End();
		}
		wave.transform.parent = transform;
		foreach (Item item in getSpawnedItemList(waveId)) {
			GameObject itemObj = (GameObject)Instantiate(item.prefab,  new Vector3(spawnPos + item.pos.x, item.pos.y, 0), Quaternion.identity);
			itemObj.transform.parent = wave.transform;
		}
			
		spawnPos += waveComponent.width;
		spawnedNum++;
	}

	/// <summary>
	/// Items are matched on wave index; the parameter shadows the field of the same name.
	/// </summary>
	List<Item> getSpawnedItemList(int spawnedNum) {
		List<Item> list = new List<Item> ();
		foreach (Item item in itemList) {
			if (item.spawnedNum == spawnedNum) {
				list.Add (item);
			}
		}

		return list;
	}

	// EndlessでALLをゲット出来たかどうか
	public bool IsGetAllItem() {
		// True when this session's pickups plus the saved count equal the number of placed items.
		return (itemList.Count == getTotalGainItemCnt());
	}
}
