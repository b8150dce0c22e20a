/*
 * Defines a serializable Message subclass whose constructor passes "pause_game" to its base.
 */
using UnityEngine;
using System;

[Serializable]
public class MessagePauseGame : Message
{												
	public MessagePauseGame(): base("pause_game") { }
}
