/*
 * Plays piano notes picked by a 0–1 position from one of two scales. The scale in use alternates
 * every half hihat length through SetChord. PlayNote routes to the coroutine for the current
 * scale. That coroutine maps the position to a note index and plays it unless that note is still
 * marked busy. The busy mark clears after the length of the first D clip.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class PianoScale : MonoBehaviour {
	public AudioClip hihat;
	public AudioClip[] dscale;
	public AudioClip[] escale;
	private bool[] dplaying;
	private bool[] eplaying;
	private float clipLength;
	private AudioSource audioSource;
	
	private int chord;
	
	[System.NonSerialized]
	public static PianoScale instance;
	
	public PianoScale() {
		// Both scales and their busy flags have 11 entries, indices 0 to 10.
		dscale = new AudioClip[11];
		escale = new AudioClip[11];
		dplaying = new bool[11];
		eplaying = new bool[11];
	}
	
	public virtual void Awake() {
		audioSource = ((AudioSource)(GetComponent(typeof(AudioSource))));
		// All notes are assumed to share the length of the first D clip.
		clipLength = dscale[0].length;
		instance = this;
		for (int i = 0; i < dplaying.Length; i++) {
			dplaying[i] = false;
			eplaying[i] = false;
		}
		var buildup = hihat.length/2;
		// SetChord keeps its own chord counter, separate from MusicControl's.
		InvokeRepeating("SetChord", 0, buildup);
	}
	
	public virtual void PlayNote(float pos) {
		if (chord == 0) StartCoroutine_Auto(PlayNoteD(pos)); else StartCoroutine_Auto(PlayNoteE(pos));
	}
	
	public virtual IEnumerator PlayNoteD(float pos) {
		// Lerp clamps pos to 0–1, and the cast truncates. pos 0.5 gives 5, pos 0.95 gives 9.5 and
		// so index 9, and only pos 1 reaches index 10.
		pos = Mathf.Lerp(0, dscale.Length-1, pos);
		// A note still busy is skipped, so quick repeats of one note do not stack.
		if (!dplaying[((int)(pos))]) {
			dplaying[((int)(pos))] = true;
			audioSource.PlayOneShot(dscale[((int)(pos))], 1.0f);
			yield return new WaitForSeconds(clipLength);
			dplaying[((int)(pos))] = false;
		}
	}
	
	public virtual IEnumerator PlayNoteE(float pos) {
		pos = Mathf.Lerp(0, escale.Length-1, pos);
		if (!eplaying[((int)(pos))]) {
			eplaying[((int)(pos))] = true;
			audioSource.PlayOneShot(escale[((int)(pos))], 1.0f);
			yield return new WaitForSeconds(clipLength);
			eplaying[((int)(pos))] = false;
		}
	}
	
	public virtual void SetChord() {
		if (chord == 0) chord = 1; else chord = 0;
	}
}
