/*
 * Manages an ambient loop that stops when the player is far away. Start begins the clip at a
 * random point and records its volume as the ceiling. It then checks the player's distance every 5
 * seconds. Beyond 50 units the loop fades out over 3 seconds and stops. When the player is back in
 * range and the loop has stopped, it restarts at a new random point and fades back to the recorded
 * volume.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Noise : MonoBehaviour {
	private AudioSource audioSource;
	
	[SerializeThis]
	private Transform myTransform;
	
	[SerializeThis]
	private Transform player;
	
	public bool disableAtDistance;
	private float maxDistance;
	private float maxVolume;
	
	public Noise() {
		disableAtDistance = true;
		// maxDistance is private, so 50 can only be changed here.
		maxDistance = 50.0f;
	}
	
	public virtual void Awake() {
		myTransform = transform;
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	public virtual void Start() {
		audioSource = ((AudioSource)(GetComponent(typeof(AudioSource))));
		audioSource.time = UnityEngine.Random.Range(0, audioSource.clip.length);
		// The volume set on the source before Start becomes the fade-in target.
		maxVolume = audioSource.volume;
		InvokeRepeating("CheckPlayerDistance", 0, 5.0f);
	}
	
	public virtual void CheckPlayerDistance() {
		if (disableAtDistance) {
			var dist = Vector3.Distance(player.position, myTransform.position);
			// This runs on every check while the player is far, so a new FadeOut starts each time.
			if (dist > maxDistance) {
				StartCoroutine_Auto(FadeOut());
			} else if (!audioSource.isPlaying) StartCoroutine_Auto(FadeIn());
		}
	}
	
	public virtual IEnumerator FadeOut() {
		float eTime = 0;
		float time = 3.0f;
		// Fades from the current volume, so a partly faded-in loop fades down from where it is.
		var startVolume = audio.volume;
		while (eTime < time) {
			eTime += Time.deltaTime;
			audio.volume = Mathf.Lerp(startVolume, 0, eTime/time);
			yield return null;
		}
		audio.Stop();
	}
	
	public virtual IEnumerator FadeIn() {
		// A new random start point keeps repeated restarts from always sounding the same.
		audioSource.time = UnityEngine.Random.Range(0, audioSource.clip.length);
		audio.Play();
		float eTime = 0;
		float time = 3.0f;
		// After a full fade-out this is 0, so the volume rises from silence to maxVolume.
		var startVolume = audio.volume;
		while (eTime < time) {
			eTime += Time.deltaTime;
			audio.volume = Mathf.Lerp(startVolume, maxVolume, eTime/time);
			yield return null;
		}
	}
}
