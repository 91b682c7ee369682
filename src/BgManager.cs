/*
 * Singleton that drives all scrolling. Layers register through AddBg, and while IsScroll is set
 * each frame's distance (movement times deltaTime) goes to every layer, then to GimmickSpawn and
 * the WaveTemplate if present.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgManager : MonoBehaviour
{
	List<BgBase> bgList;
	static BgManager instance = null;
	WaveTemplate wave;
	bool isScroll;

	void Awake()
	{
		// singleton
		if(!instance){
			instance = this;
		}

		GameObject wavetemp = GameObject.Find("WaveTemplate");
		if (wavetemp != null) {
			wave = wavetemp.GetComponent<WaveTemplate>();
		}

		isScroll = false;
		bgList = new List<BgBase>();
	}

	public static BgManager Instance {
		get {
			return instance; 
		}
	}

	public bool IsScroll {
		set{ isScroll = value; }
	}

	public float movement = 1;
	
	public void Update () {
		if (isScroll) {
			// With movement 1 and a 0.02 s frame, x is 0.02; a layer whose own movement is 2 then
			// moves 0.04 units.
			UpdateScroll(movement*Time.deltaTime);
		}
	}

	public void AddBg(BgBase bg)
	{
		bgList.Add(bg);
	}

	public void End()
	{
		foreach (var item in bgList) {
			item.IsEndTrigger = true;
		}
	}

	public void UpdateScroll(float x)
	{
		foreach(var item in bgList){
			item.UpdateScroll(x);
		}

		if (GimmickSpawn.Instance) {
			GimmickSpawn.Instance.UpdateScroll(x);
		}
		if (wave != null) {
			wave.UpdateScroll(x);
		}
	}
}
