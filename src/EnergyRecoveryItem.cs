/*
 * Pickup that gives energy when touched by a character that is neither falling nor dead. It also
 * counts the pickup for the current wave and plays recovery feedback before removing itself.
 */
using UnityEngine;

public class EnergyRecoveryItem : Item
{
	public float ENERGY_RECOVER_AMOUNT;
	public bool LARGE_EFFECT;
	
	public override void Grab()
	{
		if(grabbed)
		{
			return;
		}
		
		if (Character.Instance.CharacterState == Character.State.FALLING || Character.Instance.CharacterState == Character.State.DEAD) {
			return;
		}

		EnergyManager.Instance.IncrementEnergy(ENERGY_RECOVER_AMOUNT);
		
		GimmickSpawn.Instance.IncrementGainItemCnt();
		
		Character.Instance.RecoverEnergy (LARGE_EFFECT);
		
		// Set before Destroy, which takes effect later in the frame, so a repeated trigger call
		// returns early.
		grabbed = true;
		AudioManager.Instance.PlaySfx("GrabFeather", 0.175f, 1f);
		
		Destroy( this.gameObject );
	}
}
