/*
 * Defines a serializable Message subclass whose constructor passes "resetjump" to its base.
 */
using UnityEngine;
using System;

[Serializable]
public class MessagePlayerResetJump : Message
{												
	public MessagePlayerResetJump(): base("resetjump") { }
}
