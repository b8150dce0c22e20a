/*
 * Defines a serializable Message subclass whose constructor passes "resume_game" to its base.
 */
using UnityEngine;
using System;

[Serializable]
public class MessageResumeGame : Message
{												
	public MessageResumeGame(): base("resume_game") { }
}
