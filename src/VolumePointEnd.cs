/*
 * Invisible trigger that survives scene loads and plays its clip when a BouncyMagic collider
 * enters.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VolumePointEnd : MonoBehaviour {
	public virtual void Awake() {
		renderer.enabled = false;
		DontDestroyOnLoad(gameObject);
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		// The isPlaying check keeps repeated entries from restarting the clip.
		if ((other.tag == "BouncyMagic") && !audio.isPlaying) audio.Play();
	}
	
	/// <summary>
	/// Fades from full volume to silence over 2 seconds, then destroys this object, ending its
	/// survival across loads.
	/// </summary>
	public virtual IEnumerator FadeOut() {
		float eTime = 0;
		float time = 2.0f;
		while (eTime < time) {
			eTime += Time.deltaTime;
			audio.volume = Mathf.Lerp(1.0f, 0, eTime/time);
			yield return null;
		}
		Destroy(gameObject);
	}
}
