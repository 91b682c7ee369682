/*
 * Builds a strip of randomly chosen sprites that scrolls left and replaces pieces as they leave.
 * Start lays the sprites out and registers with BgManager, which then calls UpdateScroll. The list
 * stays ordered left to right, so its first entry is the leftmost piece and its last entry the
 * rightmost.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BgFront : BgBase
{
	[SerializeField]
	GameObject[] spriteArray;
	List<GameObject> bgList;
	readonly float Width = 17;
	bool isSpawneBg;

	[SerializeField]
	float bgDistance = 1;
	[SerializeField]
	float bgScale = 1;

	void Start ()
	{
		float tmpX = -Width;
		isSpawneBg = true;
		
		bgList = new List<GameObject>();

		// Fills from -17 to 51, three widths past the start. Each sprite is placed after the
		// previous one's scaled width plus bgDistance.
		while (tmpX < Width * 3) {
			int id = Random.Range(0, spriteArray.Length);
			Vector2 spawnPos = new Vector2(tmpX, 0);

			GameObject o = Instantiate(spriteArray[id], spawnPos, Quaternion.identity) as GameObject;
			o.transform.localScale *= bgScale;

			SpriteRenderer s = o.GetComponent<SpriteRenderer>();
			tmpX += s.bounds.size.x + bgDistance;

			o.transform.parent = transform;

			bgList.Add(o);
		}

		BgManager.Instance.AddBg(this);
	}

	public override void UpdateScroll (float x)
	{
		if (!bgList.Any()) {
			return;
		}

		x *= movement;

		foreach (var item in bgList) {
			Vector2 tmp = item.transform.position;
			tmp -= new Vector2(x, 0);
			item.transform.position = tmp;
		}

		GameObject e = bgList.First();
		// Only the leftmost piece is checked, so at most one piece is replaced per call. Once
		// spawning stops, the strip only empties.
		if (e.transform.position.x < -(Width * 2)) {
			if (isSpawneBg) {
				int id = Random.Range(0, spriteArray.Length);
				GameObject last = bgList.Last();
				Vector2 spawnPos = last.transform.position;

				SpriteRenderer s = last.GetComponent<SpriteRenderer>();
				spawnPos += new Vector2(s.bounds.size.x + bgDistance, 0);

				GameObject o = Instantiate(spriteArray[id], spawnPos, Quaternion.identity) as GameObject;
				o.transform.localScale *= bgScale;
				o.transform.parent = transform;

				bgList.Add(o);
			}

			Destroy(e);
			bgList.Remove(e);
		}
	}

	public void DestroyEndLandmarkBg(float startPosX)
	{
		isSpawneBg = false;

		// Walks backwards so that removing an entry does not shift the entries still to be
		// checked.
		for (int i = bgList.Count - 1; i >= 0; i--) {
			if (startPosX < bgList[i].transform.position.x) {
				Destroy(bgList[i].gameObject);
				bgList.Remove(bgList[i]);
			}
		}

	}
}
