/*
 * Scrolls a ground made of an optional start piece followed by four loop pieces, which are reused
 * in a ring indexed by headId. The start piece is left out when LightsPersistence reports a
 * continue. After BgManager.End sets the end trigger, the tail loop piece is swapped for the end
 * sprite and recycling stops. TutorialManager.StageComplete is then called once that piece's right
 * edge is within one unit of the screen's right edge.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BgGround : BgBase
{
	readonly int BgNum = 4;

	[SerializeField]
	GameObject startSprite;
	[SerializeField]
	GameObject roopSprite;
	[SerializeField]
	GameObject endSprite;
	float width;
	List<GameObject> bgList;
	int headId;
	bool isEnd;
	bool isStartDestroy;

	void Start ()
	{
		headId = 0;
		
		bgList = new List<GameObject>();

		if (startSprite != null && !LightsPersistence.Instance.IsContinue()) {
			bgList.Add (Instantiate(startSprite, transform.position, Quaternion.identity) as GameObject);
		} else {
			isStartDestroy = true;
		}

		for (int i = 0; i < BgNum; i++) {
			bgList.Add (Instantiate(roopSprite, transform.position, Quaternion.identity) as GameObject);
		}

		// Index 1 is a loop piece whether or not the start piece was added, so width is a loop
		// piece's width.
		SpriteRenderer s = bgList[1].GetComponent<SpriteRenderer>();
		width = s.bounds.size.x;

		float tmpX = 0;
		float cameraX = BgManager.Instance.gameObject.transform.position.x;
		for (int i = 0; i < bgList.Count(); i++) {
			s = bgList[i].GetComponent<SpriteRenderer>();
			Vector2 vec = bgList[i].transform.position;
			vec = new Vector2(cameraX + tmpX, vec.y);
			tmpX += s.bounds.size.x;

			bgList[i].transform.position = vec;
			bgList[i].transform.parent = transform;
		}

		BgManager.Instance.AddBg(this);
	}

	public override void UpdateScroll (float x)
	{
		x *= movement;

		foreach (var item in bgList) {
			Vector2 tmp = item.transform.position;
			tmp -= new Vector2(x, 0);
			item.transform.position = tmp;
		}

		if (isEndTrigger) {	// エンド再生
			if (endSprite == null) {
				if (TutorialManager.Instance != null) {
					TutorialManager.Instance.StageComplete();
				}
				isEndTrigger = false;
				return;
			}

			// The tail is the piece just before headId in the ring: headId 0 gives (0+4-1)%4 = 3.
			int headId = (this.headId + BgNum - 1) % BgNum;
			Vector2 vec = bgList[headId].transform.position;
			Destroy(bgList[headId]);
			bgList[headId] = Instantiate(endSprite, vec, Quaternion.identity) as GameObject;
			bgList[headId].transform.parent = transform;

			isEndTrigger = false;
			isEnd = true;
		}

		if (isEnd) {	// エンドへ移動したら強制ステージ終了
			GameObject end = bgList[(this.headId + BgNum - 1) % BgNum];
			float endRight = end.GetComponent<SpriteRenderer>().bounds.size.x + end.transform.position.x;

			Vector3 right = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0));

			if (endRight <= right.x + 1 && TutorialManager.Instance != null) {
				TutorialManager.Instance.StageComplete();
			}


			return;
		}

		if (bgList[headId].transform.position.x < -(width * 2)) {	// 先頭を後列へ移動
			// The start piece sits at index 0 while headId is 0. Removing it shifts the four loop
			// pieces to indices 0–3, so headId 0 then names the first loop piece.
			if (!isStartDestroy) {
				Destroy(bgList[headId]);
				bgList.Remove(bgList[headId]);
				isStartDestroy = true;
				return;
			}

			int tmp = (headId + BgNum - 1) % BgNum;
			Vector2 vec = bgList[tmp].transform.position;
			// The head moves to just right of the tail: a tail at 9 with width 10 puts the head at
			// 19.
			Vector2 v = vec + new Vector2(width, 0);
			bgList[headId].transform.position = v;
			headId++;

			if (headId >= BgNum) {
				headId = 0;
			}
		}
	}
}
