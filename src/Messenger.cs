using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
[AddComponentMenu("Library/Messenger")]
public class Messenger : MonoBehaviour {
	// An object may have multiple tags per Instance (e.g., "enemy" or "friend" or "waypoint")
	public Hashtable listeners;

	// Track how many message types we have (for Debugging, etc.)
	private Hashtable messageTypeCount;



	public Messenger() : base()
	{
		listeners = new Hashtable();
		messageTypeCount = new Hashtable();
	}
	

	/// <summary>
	/// Awake always sets instance and use together, so both name the same Messenger.
	/// </summary>
	public static Messenger instance;
	public static Messenger use;

	public virtual void Awake()
	{
		// The first Messenger to wake is kept; any later one destroys its own GameObject.
		if (instance == null)
		{
			instance = this;
			use = this;
		}
		else 
			Destroy(gameObject);

		DontDestroyOnLoad(this);
	}
	
	// Register each GameObject that you want to receive messages
	// Must have separate 'type' string for each Message you want to broadcast to
	public virtual void Listen( string listenerType, GameObject go ) 
	{
		// A type nobody has listened for reads as null, so its list is created on first use.
		if (listeners[listenerType] == null)
			listeners[listenerType] = new ArrayList();
		
		ArrayList l = listeners[listenerType] as ArrayList;

		// Duplicates are skipped so one Send reaches each object only once.
		if (!l.Contains(go)) // AddUnique
			l.Add(go);
	}
	
	public virtual void Listen( string listenerType, Component component ) 
	{
		Listen(listenerType, component.gameObject);	
	}
	
	// This is called each time an object no longer need to listen for a Message.
	public virtual void StopListen( string listenerType, GameObject go )
	{
		// An unknown type, or an object not in the list, leaves everything unchanged.
		ArrayList list = listeners[listenerType] as ArrayList;
		if (list != null) 
			list.Remove(go);
	}
	
	// Send any Message to all GameObjects that are registered (listening).
	// You can send messages to a general type (e.g., "allEnemies"),
	//   or to a specific instance (e.g., enemies[1])
	public virtual void Send( Message msg )
	{
		ArrayList targets = listeners[msg.listenerType] as ArrayList;
		
		// No objects are listening for this Message
		if (targets == null) {
			return;
		}
		
		for (int i=0; i<targets.Count; i++)
		{
			GameObject go = targets[i] as GameObject;
			
			// Destroyed objects test false and are pruned here; stepping i back keeps the shifted
			// next entry from being skipped.
			if (go) go.SendMessage( msg.functionName, msg, SendMessageOptions.DontRequireReceiver );
			else {
				targets.RemoveAt(i);
				i--;
			}
		}
	}

	public virtual void Main()
	{
	}
}
