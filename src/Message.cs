using UnityEngine;
using System;

// A message is sent as it is made: every object listening for its type gets its function name called with it.
[Serializable]
public class Message
{
	public string listenerType;
	public string functionName;
	
	public Message(string type)
	{
		listenerType = type;
		functionName = type;
		Messenger.instance.Send(this);
	}
}
