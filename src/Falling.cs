/*
 * Plays a landing sound whose volume grows with how long the player fell. Awake polls
 * CheckIfFalling every 0.1 seconds. Once the player moves downward, one WaitForGround coroutine
 * runs; the waiting flag stops a second one from starting. The coroutine adds 0.5 per second to a
 * volume until the player is grounded or stops descending, then plays the clip at that volume.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class Falling : MonoBehaviour {
	public AudioClip fall;
	private AudioSource audioSource;
	private CharacterMotor motor;
	private CharacterMotorMovement movement;
	private bool waiting;
	
	public virtual void Awake() {
		var player = GameObject.FindGameObjectWithTag("Player");
		motor = ((CharacterMotor)(player.GetComponent(typeof(CharacterMotor))));
		movement = motor.movement;
		audioSource = ((AudioSource)(GetComponent(typeof(AudioSource))));
		InvokeRepeating("CheckIfFalling", 0, 0.1f);
	}
	
	public virtual float PlayerVelocityY() {
		return movement.velocity.y;
	}
	
	public virtual void CheckIfFalling() {
		if (!(PlayerVelocityY() >= 0) && !waiting) {
			StartCoroutine_Auto(WaitForGround());
		}
	}
	
	public virtual IEnumerator WaitForGround() {
		waiting = true;
		// The check comes before the add, so the volume stops growing near 1. A one-second fall
		// gives about 0.5; a fall of two seconds or more gives about 1.
		float vol = 0;
		// The loop also ends if the player stops descending without landing, and the sound plays
		// then too.
		while (!motor.IsGrounded() && (PlayerVelocityY() < 0)) {
			if (!(vol >= 1.0)) {
				vol += Time.deltaTime*0.5f;
			}
			yield return null;
		}
		waiting = false;
		audioSource.volume = vol;
		audioSource.Play();
	}
}
