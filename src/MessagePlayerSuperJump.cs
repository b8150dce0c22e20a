/*
 * Defines a serializable Message subclass whose constructor passes "superjump" to its base.
 */
using UnityEngine;
using System;

[Serializable]
public class MessagePlayerSuperJump : Message
{												
	public MessagePlayerSuperJump(): base("superjump") { }
}
