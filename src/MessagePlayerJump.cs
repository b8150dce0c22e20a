/*
 * Defines a serializable Message subclass whose constructor passes "jump" to its base.
 */
using UnityEngine;
using System;

[Serializable]
public class MessagePlayerJump : Message
{												
	public MessagePlayerJump(): base("jump") { }
}
