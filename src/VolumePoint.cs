/*
 * Sets the volume of several music parts when a BouncyMagic collider enters this invisible
 * trigger. Entry i of volume and fadeLength applies to clips[i], so both arrays need at least as
 * many entries as clips.
 */
using UnityEngine;

[System.Serializable]
public class VolumePoint : MonoBehaviour {
	public GameObject[] clips;
	
	public float[] volume;
	public float[] fadeLength;
	
	private AudioControl[] audioControl;
	
	private Transform myTransform;
	
	private Transform player;
	
	public virtual void Awake() {
		renderer.enabled = false;
		myTransform = transform;
		player = GameObject.FindGameObjectWithTag("Player").transform;
		audioControl = new AudioControl[clips.Length];
		// Each clip object must carry an AudioControl.
		for (int i = 0; i < clips.Length; i++) audioControl[i] = ((AudioControl)(clips[i].GetComponent(typeof(AudioControl))));
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if (other.tag == "BouncyMagic") Fade();
	}
	
	public virtual void Fade() {
		// A positive fadeLength runs the timed fade as a coroutine on that AudioControl. Zero or a
		// negative value calls the one-argument FadeVolume instead.
		for (int i = 0; i < audioControl.Length; i++) if (fadeLength[i] > 0) audioControl[i].StartCoroutine_Auto(audioControl[i].FadeVolume(volume[i], fadeLength[i])); else audioControl[i].FadeVolume(volume[i]);
	}
}
