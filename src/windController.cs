/*
 * Drives one wind effect whose first child carries the TrailRenderer and Animator. InitiateWind
 * must run first, since it caches that child; speed divides the trail time, then scale multiplies
 * it. FadeWind shrinks the trail start width to 0 over 0.75 s via iTween. The object then
 * unregisters from the parent windManager and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class windController : MonoBehaviour {
	
	private Transform _windRenderer;
	
	public float windSpeed = 1;
	public float pathScale = 1;
	
	public float width = 1.2f;
	
	[HideInInspector]public Vector3 origin = Vector3.zero;

	private int idx; //children indexing

	// Use this for initialization
	void Start () {
		width = transform.GetChild(0).GetComponent<TrailRenderer>().startWidth;;
	}
	
	public void SetPathScale(float pScale) {
		pathScale = pScale;
		Vector3 newScale = new Vector3 (pathScale, pathScale, pathScale);
		transform.localScale = newScale;
		
		// Trail time compounds with the speed division: time 1, speed 2, scale 1.2 gives 0.6.
		_windRenderer.GetComponent<TrailRenderer>().time *= pScale;
	}
	public void SetLength(float pLength) {
		_windRenderer.GetComponent<TrailRenderer>().time = pLength;
	}
	public void SetWidth(float pWidth) {
		
	}
	public void SetOrigin(Vector3 pOrigin) {
		origin = pOrigin;
		transform.position = origin;
	}
	public void SetSpeed(float pSpeed) {
		windSpeed = pSpeed;
		_windRenderer.GetComponent<Animator>().speed = windSpeed;
		_windRenderer.GetComponent<TrailRenderer>().time /= windSpeed;
	}
	
	public void InitiateWind(float pSpeed, float pScale, Vector3 pOrigin, int pIdx) {
		_windRenderer = transform.GetChild(0);
		SetSpeed(pSpeed);
		SetPathScale(pScale);
		SetOrigin(pOrigin);
		idx = pIdx;
	}

	public void FadeWind() {
		// iTween calls UpdateWindPathScale by name on each step and RemoveFadedWind at the end.
		iTween.ValueTo(gameObject, iTween.Hash(
            "from", _windRenderer.GetComponent<TrailRenderer>().startWidth, 
            "to", 0,
			"easetype", iTween.EaseType.easeOutQuint,
            "onupdate", "UpdateWindPathScale",
            "onupdatetarget", this.gameObject,
            "time", 0.75f,
            "oncomplete", "RemoveFadedWind",
            "oncompletetarget", this.gameObject
            ));
	}
	
	public void UpdateWindPathScale(float newValue) {
		_windRenderer.GetComponent<TrailRenderer>().startWidth = newValue;
	}
	
	public void RemoveFadedWind()
	{
		StartCoroutine(WaitAndSelfDestroy(0.1f));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void FadeOut() {
		StartCoroutine(WaitAndSelfDestroy(0.2f));
	}
	
	IEnumerator WaitAndSelfDestroy(float t) {
		yield return new WaitForSeconds (t);
		// The parent must hold a windManager, which is where AddWindAt parents winds.
		windManager wm = transform.parent.GetComponent<windManager>();
		wm.RemoveWind(this);
		Destroy(this.gameObject);
	}
}
