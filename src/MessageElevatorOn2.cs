/*
 * Defines a serializable Message subclass whose constructor passes "elevator2" to its base.
 */
using UnityEngine;
using System;

[Serializable]
public class MessageElevatorOn2 : Message
{												
	public MessageElevatorOn2(): base("elevator2") { }
}
