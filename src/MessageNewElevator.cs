/*
 * Defines a serializable Message subclass whose constructor passes "newelevator" to its base.
 */
using UnityEngine;
using System;

[Serializable]
public class MessageNewElevator : Message
{												
	public MessageNewElevator(): base("newelevator") { }
}
