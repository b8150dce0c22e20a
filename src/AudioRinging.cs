/*
 * Fades a ringing sound in to volume or out to silence over fadeLength seconds.
 */
using UnityEngine;
using System.Collections;

// The ringing that sounds while the music is muffled.
[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class AudioRinging : MonoBehaviour {
	public float volume = 1.0f;
	public float fadeLength = 1.0f;
	
	public virtual void BeginRing() {
		StartCoroutine_Auto(Ring(volume));
	}
	
	public virtual void EndRing() {
		StartCoroutine_Auto(Ring(0));
	}
	
	public virtual IEnumerator Ring(float dest) {
		// Fading in from silence starts playback at volume 0 so the fade rises from zero; a fade
		// to 0 stops the source once it ends.
		if (dest > 0 && !audio.isPlaying) {
			audio.volume = 0;
			audio.Play();
		}
		float eTime = 0;
		var start = audio.volume;
		while (eTime < fadeLength) {
			eTime += Time.deltaTime;
			audio.volume = Mathf.Lerp(start, dest, eTime/fadeLength);
			yield return null;
		}
		if (dest == 0) audio.Stop();
	}
}
