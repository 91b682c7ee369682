/*
 * Holds the character's energy, which starts full in Awake and is always clamped between 0 and
 * MAX_ENERGY.
 */
using UnityEngine;

public class EnergyManager : MonoBehaviour {

	public float MAX_ENERGY = 100f;

	private static EnergyManager instance;
	public static EnergyManager Instance { get { return instance; } }

	private float energy;
	public float Energy { get { return energy; } }

	public void Awake() {
		if(!instance) instance = this;
		energy = MAX_ENERGY;
	}

	public void IncrementEnergy(float amount) {
		energy = Mathf.Min(energy + amount, MAX_ENERGY);
	}

	public void DecrementEnergy(float amount) {
		// For example, 10 energy minus 20 damage gives 0 rather than -10.
		energy = Mathf.Max(energy - amount, 0f);
	}
}
