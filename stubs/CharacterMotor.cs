// Stand-in for Standard Assets' CharacterMotor (Unity's first-person controller). There is no physics here:
// the host sets the velocity and whether the player stands on the ground.
using UnityEngine;

[System.Serializable]
public class CharacterMotorMovement {
	public Vector3 velocity;
}

public class CharacterMotor : MonoBehaviour {
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public bool grounded = true;

	public virtual bool IsGrounded() {
		return grounded;
	}
}
