/*
 * Plays a hit sound when this trigger, fixed below the player, meets something while the player is
 * moving down. canHit blocks repeats until the ResetCanHit coroutine sees the downward motion end.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Feet : MonoBehaviour {
	private CharacterMotor motor;
	private CharacterMotorMovement movement;
	
	private Transform myTransform;
	private Vector3 startPosition;
	
	private bool canHit;
	
	public Feet() {
		canHit = true;
	}
	
	public virtual void Awake() {
		var player = GameObject.FindGameObjectWithTag("Player");
		motor = ((CharacterMotor)(player.GetComponent(typeof(CharacterMotor))));
		movement = motor.movement;
		myTransform = transform;
		startPosition = myTransform.localPosition;
	}
	
	/// <summary>
	/// Pins the trigger to its starting offset from its parent every frame, so it cannot drift.
	/// </summary>
	public virtual void Update() {
		myTransform.localPosition = startPosition;
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		// Player colliders are ignored. The vertical velocity must be negative.
		if ((other.tag != "Player") && !(PlayerVelocityY() >= 0) && canHit) {
			audio.PlayOneShot(audio.clip);
			Debug.Log(PlayerVelocityY());
			canHit = false;
			StartCoroutine_Auto(ResetCanHit());
		}
	}
	
	/// <summary>
	/// Re-arms only after the vertical velocity is zero or upward again, so one descent gives at
	/// most one hit.
	/// </summary>
	public virtual IEnumerator ResetCanHit() {
		while (PlayerVelocityY() < 0) {
			yield return null;
		}
		canHit = true;
	}
	
	public virtual float PlayerVelocityY() {
		return movement.velocity.y;
	}
}
