/*
 * Central music clock and a static entry point to the music parts. Awake gathers an AudioControl
 * from each clip object and the AudioRinging component. It then starts two repeating timers based
 * on the hihat clip length. One flips chord between 0 and 1 every half clip. The other creates a
 * MessageNewMeasure every sixteenth of the clip. For an 8-second hihat, the chord flips every 4
 * seconds and a measure message is sent every 0.5 seconds.
 */
using UnityEngine;

[System.Serializable]
public class MusicControl : MonoBehaviour {
	public AudioClip hihat;
	public GameObject[] clips;
	public GameObject ringingObject;
	
	[HideInInspector]
	public AudioControl[] parts;
	
	[HideInInspector]
	public AudioRinging ringing;
	
	[SerializeThis]
	private int chord;
	
	[System.NonSerialized]
	public static MusicControl instance;
	
	public MusicControl() {
	}
	
	public virtual void Awake() {
		parts = new AudioControl[clips.Length];
		for (int i = 0; i < clips.Length; i++) parts[i] = ((AudioControl)(clips[i].GetComponent(typeof(AudioControl))));
		ringing = ((AudioRinging)(ringingObject.GetComponent(typeof(AudioRinging))));
		var buildup = hihat.length/2;
		InvokeRepeating("SetChord", 0, buildup);
		InvokeRepeating("NewMeasure", 0, hihat.length/16);
		instance = this;
		chord = 0;
	}
	
	public virtual int GetCurrentChord() {
		return chord;
	}
	
	public virtual void SetChord() {
		if (chord == 0) chord = 1; else chord = 0;
	}
	
	public virtual void NewMeasure() {
		// Only constructs the message object; nothing here keeps a reference to it.
		new MessageNewMeasure();
	}
}
