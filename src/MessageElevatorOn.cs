/*
 * Defines a serializable Message subclass whose constructor passes "elevator" to its base.
 */
using UnityEngine;
using System;

[Serializable]
public class MessageElevatorOn : Message
{												
	public MessageElevatorOn(): base("elevator") { }
}
