/*
 * Plays this object's audio clip when Jump is pressed while the CharacterMotor on the same object
 * is grounded.
 */
using UnityEngine;

[System.Serializable]
public class Jumping : MonoBehaviour {
	private CharacterMotor motor;
	
	public virtual void Start() {
		motor = ((CharacterMotor)(GetComponent(typeof(CharacterMotor))));
	}
	
	public virtual void Update() {
		if (Input.GetButtonDown("Jump") && motor.IsGrounded()) {
			audio.Play();
		}
	}
}
