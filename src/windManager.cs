/*
 * Spawns wind effects around the character on each flick. FlickToWind starts a coroutine that
 * places one to four winds half a second apart. Each wind's type depends on dive state and height,
 * and its origin is random in a box beside the character. After each spawn, winds facing the other
 * way fade. Winds are tracked in _winds and remove themselves through RemoveWind; the first
 * instance started becomes Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class windManager : MonoBehaviour {
	
	private List<windController> _winds = new List<windController>();
	List<IEnumerator> _windBlower = new List<IEnumerator>();
	/// <summary>
	/// Box around the character for wind origins, 5 wide and 4 tall.
	/// </summary>
	Vector2 windRange = new Vector2(5,4);

	public GameObject bendedWindPrefab;
	public GameObject straightWindPrefab;
	public GameObject upWindPrefab;
	public GameObject downWindPrefab;
	
	public static Vector3 swipePos;
	
	private IEnumerator windBlowerCoroutine;
	
	private WindType lastWindType;
	
	private int currentDirect;
	
	private bool diving;
	
	public static windManager Instance {
		get { return instance; }
	}
	
	private windParticles wParticles;
	private windParticles wDamageParticles;
	
	private windParticles wDust;
	private static windManager instance;
	
	void Start() {
		if(!instance)
		{
			instance = this;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void FlickToWind(int inputDirect)
	{
		//stop windblower when direct changed
		if(currentDirect*inputDirect<0)
		{
			for(int i=0;i<_windBlower.Count;i++)
			{
				StopCoroutine(_windBlower[i]);
			}
			_windBlower.Clear();
		}
		
		windBlowerCoroutine = WindGeneration(inputDirect);
		_windBlower.Add(windBlowerCoroutine);
			
		StartCoroutine(windBlowerCoroutine);
		
		
		currentDirect = inputDirect;
		
		
		// Each particle reference is looked up by child path on first use and reused afterward.
		if(wDust)
		{
			wDust.AddForceToParticles(inputDirect);
		}
		else
		{
			wDust = transform.FindChild("windParticle").GetComponent<windParticles>();
			wDust.AddForceToParticles(inputDirect);
		}
		
		if(wParticles)
		{
			wParticles.AddForceToParticles(inputDirect);
		}
		else
		{
			wParticles = Character.Instance.transform.FindChild("Sprite").FindChild("Effects").FindChild("EnergyLoss(Clone)").GetComponent<windParticles>();
			wParticles.AddForceToParticles(inputDirect);
		}
		
		if(wDamageParticles)
		{
			wDamageParticles.AddForceToParticles(inputDirect);
		}
		else
		{
			wDamageParticles = Character.Instance.transform.FindChild("Sprite").FindChild("Effects").FindChild("Damage(Clone)").GetComponent<windParticles>();
			wDamageParticles.AddForceToParticles(inputDirect);
		}
		
	}
	
	IEnumerator WindGeneration(int inputDirect)
	{
		// Dive state is sampled once per generator, so all its winds share one mode.
		diving = Character.Instance.IsDiving();
		float windNum = GenerateRandomNumWinds(); 
		int windCounter = 0;
		while(windCounter<windNum)
		{
			RandomWindAroundCharacter(inputDirect);
			yield return new WaitForSeconds(0.5f); 
			windCounter++;
		}
	}
	
	private void RandomWindAroundCharacter(int inputDirect)
	{
		
		WindType tWindType = GetRandomWindType(diving);
		bool facingRight = inputDirect > 0 ? true : false;
		Vector3 windOrigin = GetRandomWindOrigin(tWindType, windRange, Character.Instance.transform.position, inputDirect, diving);
		
		//wind rot
		float rotation;
		if(tWindType == WindType.bended || tWindType == WindType.straight)
		{
			// Straight and bended winds tilt up to 20 degrees, negated while diving.
			rotation = UnityEngine.Random.value * 20;
			
			if(diving)
				rotation = -rotation;
		}
		else
		{
			rotation = 0;
		}
		
		float windScale;
		
		windScale = (UnityEngine.Random.value * 0.5f + 0.8f);
		
		
		//-----Wind Position-----
		if(diving)//when diving
		{
			// Diving raises the origin by 0.6 for down winds or 1.2 otherwise; floating lowers it
			// by 0.6 for up winds or 1.2 otherwise.
			if(tWindType == WindType.down)
				windOrigin.y += windRange.y * 0.15f;
			else
				windOrigin.y += windRange.y * 0.3f;
		}
		else//when floating
		{
			if(tWindType == WindType.up)
				windOrigin.y -= windRange.y * 0.15f;
			else
				windOrigin.y -= windRange.y * 0.3f;
		}
		
		
		if(tWindType == WindType.bended)
		{
			// Bended winds get three fifths of the scale and speed 0.8; others keep the scale with
			// speed 1.5.
			AddWindWithRot(tWindType, windOrigin, windScale * 3f / 5f, 0.8f, facingRight, rotation);
		}
		else
		{
			AddWindWithRot(tWindType, windOrigin, windScale, 1.5f, facingRight, rotation);
		}
		
		
		RemoveWindFromTheOtherSide(inputDirect);
	}
	
	private int GenerateRandomNumWinds()
	{
		// Roughly 60% give 2, 22% give 3, 13% give 4 and 5% give 1.
		float rand = UnityEngine.Random.value;
		if(rand > 0.4)
			return 2;
		else if(rand > 0.18)
			return 3;
		else if(rand > 0.05)
			return 4;
		else
			return 1;
	}
	
	private WindType GetRandomWindType(bool diving)
	{
		Character character = Character.Instance;
		Vector3 charPos = character.transform.position;
		
		float rand;
		
		// Floating below 3.5 gives up 75% of the time, straight 10% and bended 15%; diving at 11
		// or higher does the same with down. Elsewhere it is 40% straight, 60% bended.
		if(!diving)
		{
			if(charPos.y<3.5f)
			{
				rand = UnityEngine.Random.value;
				if(rand > 0.25)
				{
					return WindType.up;
				}
				else
				{
					rand = UnityEngine.Random.value;
					if(rand < 0.4)
					{
						return WindType.straight;
					}
					else
					{
						return WindType.bended;
					}
				}
			}
			else
			{
				rand = UnityEngine.Random.value;
				if(rand < 0.4)
				{
					return WindType.straight;
				}
				else
				{
					return WindType.bended;
				}
			}
		}
		else
		{
			if(charPos.y >= 11)//top of the sky, go down will be the main
			{
				rand = UnityEngine.Random.value;
				if(rand > 0.25)
				{
					return WindType.down;
				}
				else
				{
					rand = UnityEngine.Random.value;
					if(rand < 0.4)
					{
						return WindType.straight;
					}
					else
					{
						return WindType.bended;
					}
				}
			}
			else
			{
				rand = UnityEngine.Random.value;
				if(rand < 0.4)
				{
					return WindType.straight;
				}
				else
				{
					return WindType.bended;
				}
			}
		}
	}
	
	private Vector3 GetRandomWindOrigin(WindType pWt, Vector2 tRange, Vector3 center, int inputDirect, bool diving)
	{
		float rand1 = UnityEngine.Random.value;
		float rand2 = UnityEngine.Random.value;
		Vector3 pos;
		if(pWt ==WindType.up)
		{
			// Each component blends two ends by a random weight, in units of the range. Up spans x
			// -0.5 to 0.5 and y 0.2 to -0.8, straight spans ±0.5 on both axes, and bended and down
			// always take x -0.5. For up with both weights 0.5 around (0, 6): x 0, y -0.3 × 4 + 6
			// = 4.8.
			pos = new Vector3((-0.5f * (rand1)) + (0.5f * (1-rand1)), (-0.8f * (rand2)) + (0.2f * (1- rand2)), 5f);
		}
		else if(pWt ==WindType.straight)
		{
			pos = new Vector3((-0.5f * (rand1)) + (0.5f * (1-rand1)), (-0.5f * (rand2)) + (0.5f * (1- rand2)), 5f);
		}
		else if(pWt ==WindType.bended)
		{
			pos = new Vector3((-0.5f * (rand1)) + (-0.5f * (1-rand1)), (-0.5f * (rand2)) + (0.5f * (1- rand2)), 5f);
		}
		else
		{
			pos = new Vector3((-0.5f * (rand1)) + (-0.5f * (1-rand1)), (-0.2f * (rand2)) + (0.8f * (1- rand2)), 5f);
		}
		
		pos.x = (pos.x * tRange.x) + center.x;
		pos.y = (pos.y * tRange.y) + center.y;
		
		// Left flicks shift the origin right by the full width, right flicks shift it left by
		// half.
		if(inputDirect < 0)
			pos.x += tRange.x*1;
		else if(inputDirect > 0)
			pos.x -= tRange.x*0.5f;
		
		return pos;
	}
	
	public void AddWindAt(WindType type = WindType.straight, Vector3 origin = new Vector3(), float pathScale = 1, float speed = 1, bool facingRight = true) {
		
		GameObject windObj = null;
		if(type == WindType.bended) {
			windObj = (GameObject)Instantiate(bendedWindPrefab);
		} else if(type == WindType.straight) {
			windObj = (GameObject)Instantiate(straightWindPrefab);
		} else if(type == WindType.up) {
			windObj = (GameObject)Instantiate(upWindPrefab);
		} else if(type == WindType.down) {
			windObj = (GameObject)Instantiate(downWindPrefab);
		}
		
		windController wind = windObj.GetComponent<windController>();
		_winds.Add(wind);
		wind.transform.parent = this.transform; //windManager is parent
		wind.InitiateWind(speed, pathScale, origin, _winds.Count - 1);
		
		// The flip follows InitiateWind because SetPathScale overwrites localScale with a uniform
		// value.
		if(!facingRight) {
			Vector3 s = windObj.transform.localScale;
			s.x = -s.x;
			windObj.transform.localScale = s;
		}
	}
	
	public void AddWindWithRot(WindType type = WindType.straight, Vector3 origin = new Vector3(), float pathScale = 1, float speed = 1, bool facingRight = true, float angle = 0) {
		
		GameObject windObj = null;
		if(type == WindType.bended) {
			windObj = (GameObject)Instantiate(bendedWindPrefab);
		} else if(type == WindType.straight) {
			windObj = (GameObject)Instantiate(straightWindPrefab);
		} else if(type == WindType.up) {
			windObj = (GameObject)Instantiate(upWindPrefab);
		} else if(type == WindType.down) {
			windObj = (GameObject)Instantiate(downWindPrefab);
		}
		windController wind = windObj.GetComponent<windController>();
		_winds.Add(wind);
		wind.transform.parent = this.transform; //windManager is parent
		wind.InitiateWind(speed, pathScale, origin, _winds.Count - 1);
		
		if(!facingRight) {
			Vector3 s = windObj.transform.localScale;
			s.x = -s.x;
			windObj.transform.localScale = s;
		}
		
		if(angle != 0)
		{
			if(!facingRight)
			{
				// The tilt is mirrored on flipped winds so it matches their facing.
				angle = -angle;
			}
			windObj.transform.Rotate(0,0,angle);
		}
	}

	void RemoveWindFromTheOtherSide(int direct)
	{
		//just remove all windController with opposite direction as inputDirect
		int i = 0;
		while(true)
		{
			if(i == _winds.Count)
				break;
			
			// Skips entries Unity reports as destroyed; the sign of localScale.x marks facing, so
			// direct 0 fades none.
			if(_winds[i])
			{
				if(_winds[i].transform.localScale.x * direct < 0)
				{
					_winds[i].FadeWind();
				}
			}
			
			i++;
		}
	}
	
	public void RemoveWind(windController w)
	{
		// Called by each wind just before it destroys itself.
		_winds.Remove(w);
	}
}
