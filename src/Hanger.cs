/*
 * Routes crashes to the character. A ground crash while the character is falling kills it, and any
 * other crash is a hit. While a hit lasts HIT_MS, and once the character is dead, further crashes
 * are ignored.
 */
using UnityEngine;
using System.Collections;

public class Hanger : MonoBehaviour {

	public enum State {
		IDLE, HIT
	}

	private static Hanger instance;
	public static Hanger Instance { get { return instance; } }

	private State hangerState;
	public State HangerState { get { return hangerState; } }

	public void Awake() {
		if(!instance) instance = this;
	}

	public void Crash(bool ground) {
		Character character = Character.Instance;
		if(hangerState == State.HIT || character.CharacterState == Character.State.DEAD) return;

		if(ground && character.CharacterState == Character.State.FALLING) {
			character.Die();
		} else {
			StartCoroutine(hitCoroutine());
		}
	}

	private IEnumerator hitCoroutine() {
		hangerState = State.HIT;
		Character.Instance.Hit();
		yield return new WaitForSeconds(Character.Instance.HIT_MS / 1000f);
		hangerState = State.IDLE;
	}
}
