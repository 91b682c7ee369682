/*
 * Wave placeholder shifted 15 units right at start, then moved left by each UpdateScroll amount.
 */
using UnityEngine;

public class WaveTemplate : MonoBehaviour {
	void Start () {
		Vector2 pos = transform.position;
		pos += new Vector2 (15, 0);
		transform.position = pos;
	}

	void Update () {
	}

	public void UpdateScroll(float x) {

		Vector2 pos = transform.position;
		pos -= new Vector2 (x, 0);
		transform.position = pos;
	}
}
