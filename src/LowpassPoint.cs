/*
 * Switches a lowpass effect on or off for every music part when something enters this trigger. The
 * choice depends on which side of the trigger the player is on along Z, or along X when checkZ is
 * off. It also starts or ends the ringing sound. The parts come from MusicControl.instance in
 * Start. That is after all Awake calls, which is where MusicControl sets the instance.
 */
using UnityEngine;

[System.Serializable]
public class LowpassPoint : MonoBehaviour {
	public GameObject[] clips;
	public bool checkZ;
	
	public bool lessIsLow;
	
	[SerializeThis]
	private bool enableLowpass;
	
	[SerializeThis]
	private AudioControl[] audioControl;
	
	[SerializeThis]
	private Transform myTransform;
	
	[SerializeThis]
	private Transform player;
	
	[SerializeThis]
	private float myZ;
	[SerializeThis]
	private float myX;
	
	public LowpassPoint() {
		checkZ = true;
		lessIsLow = true;
		enableLowpass = true;
	}
	
	public virtual void Awake() {
		enableLowpass = true;
		// The trigger volume is invisible during play.
		renderer.enabled = false;
		myTransform = transform;
		player = GameObject.FindGameObjectWithTag("Player").transform;
		myZ = transform.position.z;
		myX = transform.position.x;
	}
	
	public virtual void Start() {
		audioControl = MusicControl.instance.parts;
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		// With lessIsLow, lowpass turns on when the player's coordinate is below this object's,
		// and off when it is equal or above. Without lessIsLow, it turns on only when the
		// coordinate is above. Example: myZ = 10, player z = 9.5, checkZ and lessIsLow set, so
		// lowpass is enabled. Any collider fires this, but only the player's position is tested.
		if (checkZ) if (lessIsLow) if (!(player.position.z >= myZ)) enableLowpass = true; else enableLowpass = false; else if (!(player.position.z <= myZ)) enableLowpass = true; else enableLowpass = false; else if (lessIsLow) if (!(player.position.x >= myX)) enableLowpass = true; else enableLowpass = false; else if (!(player.position.x <= myX)) enableLowpass = true; else enableLowpass = false;
		Fade();
	}
	
	public virtual void Fade() {
		// Each coroutine is started on the AudioControl itself, so it runs under that component.
		for (int i = 0; i < audioControl.Length; i++) if (enableLowpass) audioControl[i].StartCoroutine_Auto(audioControl[i].ActivateLowpass()); else audioControl[i].StartCoroutine_Auto(audioControl[i].DeactivateLowpass());
		if (enableLowpass) MusicControl.instance.ringing.BeginRing(); else MusicControl.instance.ringing.EndRing();
	}
}
