/*
 * Holds the player character's state and plays its effects. A hit runs a coroutine that sets HIT,
 * flashes the sprite, plays the damage effect and takes HIT_DAMAGE energy. After HIT_MS the state
 * turns to FALLING with the energy-loss effect if energy reached zero, and otherwise back to
 * FLOATING. Die sets DEAD and calls GameManager.GameOver. Start needs a child "Sprite" holding a
 * CharacterSprite, with an "Effects" child under it, and both effect prefabs are placed there.
 */
using UnityEngine;
using System.Collections;

public class Character : MonoBehaviour {

	public enum State {
		FLOATING, HIT, FALLING, DEAD
	}

	public float HIT_MS = 1000f;
	public float HIT_DAMAGE = 20f;
	public GameObject ENERGY_LOSS_PREFAB;
	public GameObject DAMAGE_PREFAB;
	public ParticleSystem SMALL_RECOVERY_EFFECT;
	public ParticleSystem LARGE_RECOVERY_EFFECT;

	private static Character instance;
	public static Character Instance { get { return instance; } }

	private State characterState;
	public State CharacterState { get { return characterState; } }

	private CharacterInput characterInput;
	private CharacterSprite characterSprite;
	private ParticleSystem energyLossEffect;
	private ParticleSystem damageEffect;

	public void Awake() {
		// The first character to wake keeps the static slot. Later ones leave it as it is.
		if(!instance) instance = this;
	}

	public void Start() {
		characterInput = GetComponent<CharacterInput>();
		Transform spriteTr = transform.FindChild("Sprite");
		characterSprite = spriteTr.GetComponent<CharacterSprite>();

		Transform effectsTr = spriteTr.FindChild("Effects");
		energyLossEffect = addEffect(ENERGY_LOSS_PREFAB, effectsTr);
		damageEffect = addEffect(DAMAGE_PREFAB, effectsTr);
	}

	private ParticleSystem addEffect(GameObject prefab, Transform parent) {
		// The effect is placed at Effects and then parented to it, so it follows the sprite from
		// then on.
		GameObject effect = (GameObject)Instantiate(prefab, parent.position, Quaternion.identity);
		effect.transform.parent = parent;
		return effect.GetComponent<ParticleSystem>();
	}

	public bool IsDiving() {
		return characterInput.Diving();
	}

	public void RecoverEnergy(bool large) {
		if(large) {
			LARGE_RECOVERY_EFFECT.Play();
		} else {
			SMALL_RECOVERY_EFFECT.Play();
		}
	}

	public void Hit() {
		StartCoroutine(hitCoroutine());
	}

	private IEnumerator hitCoroutine() {
		characterState = State.HIT;
		characterSprite.SetFlashing(true);
		damageEffect.Play();
		EnergyManager.Instance.DecrementEnergy(HIT_DAMAGE);

		// With HIT_MS at 1000, the coroutine waits one second in scaled time.
		yield return new WaitForSeconds(HIT_MS / 1000f);

		characterSprite.SetFlashing(false);
		// For example, 20 energy hit for 20 reaches 0, so the character falls. A later ground
		// crash in Hanger then calls Die.
		if(EnergyManager.Instance.Energy <= 0f) {
			characterState = State.FALLING;
			energyLossEffect.Play();
		} else {
			characterState = State.FLOATING;
		}
	}

	public void Die() {
		characterState = State.DEAD;
		GameManager.Instance.GameOver();
	}
}
