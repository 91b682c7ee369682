/*
 * Animates the sprite child. SetFlashing blinks the mesh and hides the glow. A chain of bob
 * coroutines swings the local height between -0.3 and 0.3 while the parent CharacterMovement
 * reports FloatingIdle, and eases it back to 0 once idle ends. The bobbing flag keeps Update from
 * starting a second swing.
 */
using UnityEngine;
using System.Collections;

public class CharacterSprite : MonoBehaviour {
	
	public float BOB_DURATION_MS;
	public float BOB_REVERT_DURATION_MS;
	
	private Transform rootTr;
	private MeshRenderer meshRenderer;
	private GameObject energyIndicator;
	
	private CharacterMovement characterMovement;
	
	private bool flashing;
	private bool bobbing;
	
	public void Start () {
		rootTr = this.transform;
		characterMovement = this.transform.parent.GetComponent<CharacterMovement>();
		meshRenderer = this.GetComponent<MeshRenderer>();
		energyIndicator = this.transform.FindChild("EnergyIndicator").gameObject;
	}
	
	public void Update () {
		if(!GameManager.Instance.IsUpdatable()) return;
		
		if(characterMovement.FloatingIdle && !bobbing) {
			// Swings toward the side opposite the current offset.
			bob(rootTr.localPosition.y < 0 ? 1 : -1);
		}
	}
	
	public void SetFlashing(bool on) {
		flashing = on;
		if(on) StartCoroutine(flashCoroutine());
	}
	
	private IEnumerator flashCoroutine() {
		float ms = 0f;
		
		meshRenderer.enabled = false;
		SetGlowActive(false);
		bool on = false;
		while(flashing) {
			ms += SceneManager.DtMs;
			// Toggles visibility every 100 ms of accumulated frame time until the flag is cleared.
			if(ms >= 100f) {
				on = !on;
				meshRenderer.enabled = on;
				ms = 0;
			}
			yield return null;
		}
		meshRenderer.enabled = true;
		SetGlowActive(true);
	}
	
	public void SetGlowActive(bool active) {
		energyIndicator.SetActive(active);
	}
	
	private void bob(int direction)
	{
		StartCoroutine(bobCoroutine(direction));
	}
	
	private IEnumerator bobCoroutine(int direction)
	{
		// Direction 0 is a return to rest and leaves bobbing false.
		bobbing = (direction != 0);
		
		float t = 0f;
		float elapsed = 0f;
		float yTo = 0f;
		if(direction == 1) yTo = 0.3f;
		else if(direction == -1) yTo = -0.3f;
		
		float yFrom = rootTr.localPosition.y;
		
		// Swing time scales with distance: with BOB_DURATION_MS 1000, going from 0 to 0.3 takes
		// 500 ms.
		float duration = yTo == 0 ? BOB_REVERT_DURATION_MS : BOB_DURATION_MS * (Mathf.Abs(yTo - yFrom) / 0.6f);
		bool floatingIdle = characterMovement.FloatingIdle;
		float wavelength = 1000f / duration * Mathf.PI;
		
		while (t < 1) {
			
			floatingIdle = characterMovement.FloatingIdle;
			
			if(!GameManager.Instance.IsUpdatable()) {
				bobbing = false;
				yield break;
			}
			// Idle resuming interrupts a return to rest, and idle ending interrupts a swing.
			if(direction == 0 && floatingIdle) {
				if(!bobbing) bob(rootTr.localPosition.y < 0 ? 1 : -1);
				yield break;
			}
			if(direction != 0 && !floatingIdle) {
				bob(0);
				yield break;
			}
			
			elapsed += SceneManager.DtMs;
			t += SceneManager.DtMs / duration;
			
			// The sine argument runs from -π/2 to π/2 over the duration, so s eases from 0 to 1.
			float s = Mathf.Sin(elapsed / 1000f * wavelength - (0.5f * Mathf.PI)) * 0.5f + 0.5f;
			float y = Mathf.Lerp(yFrom, yTo, s);
			Vector3 pos = rootTr.localPosition;
			pos.y = y;
			rootTr.localPosition = pos;
						
			yield return null;
		}
		
		// The loop can overshoot t = 1, so the height is snapped to the exact target.
		Vector3 fpos = rootTr.localPosition;
		fpos.y = yTo;
		rootTr.localPosition = fpos;
		
		floatingIdle = characterMovement.FloatingIdle;
		if(GameManager.Instance.IsUpdatable()) {
			// A finished swing reverses if idle continues, otherwise it returns to rest.
			if(direction != 0) {
				if(floatingIdle)
					bob(direction < 0 ? 1 : -1);
				else
					bob(0);
			
			} else if(floatingIdle && !bobbing) {
				bob(rootTr.localPosition.y < 0 ? 1 : -1);
			}
		} else {
			bobbing = false;
		}
	}
}
