/*
 * Defines a serializable Message subclass whose constructor passes "new_measure" to its base.
 */
using UnityEngine;
using System;

[Serializable]
public class MessageNewMeasure : Message
{												
	public MessageNewMeasure(): base("new_measure") { }
}
