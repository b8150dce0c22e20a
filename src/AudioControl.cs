/*
 * Fades one music part's volume and lowpass cutoff linearly, one step per frame, from the current
 * value to a target; cutoff fades take lowpassLength seconds in either direction.
 */
using UnityEngine;
using System.Collections;

// One part of the music: its volume and its lowpass filter fade on cue.
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(AudioLowPassFilter))]
[System.Serializable]
public class AudioControl : MonoBehaviour {
	public float lowCutoff = 600.0f;
	public float highCutoff = 22000.0f;
	public float lowpassLength = 1.0f;
	
	public virtual IEnumerator FadeVolume(float volume, float length) {
		float eTime = 0;
		var start = audio.volume;
		while (eTime < length) {
			eTime += Time.deltaTime;
			// Lerp clamps t at 1, so the last frame lands on the target: from 1 to 0 with length 2
			// and 0.5 s frames, the volume goes 0.75, 0.5, 0.25, 0.
			audio.volume = Mathf.Lerp(start, volume, eTime/length);
			yield return null;
		}
	}
	
	public virtual void FadeVolume(float volume) {
		audio.volume = volume;
	}
	
	public virtual IEnumerator ActivateLowpass() {
		return FadeCutoff(lowCutoff);
	}
	
	public virtual IEnumerator DeactivateLowpass() {
		return FadeCutoff(highCutoff);
	}
	
	public virtual IEnumerator FadeCutoff(float cutoff) {
		var lowpass = ((AudioLowPassFilter)(GetComponent(typeof(AudioLowPassFilter))));
		float eTime = 0;
		var start = lowpass.cutoffFrequency;
		while (eTime < lowpassLength) {
			eTime += Time.deltaTime;
			lowpass.cutoffFrequency = Mathf.Lerp(start, cutoff, eTime/lowpassLength);
			yield return null;
		}
	}
}
