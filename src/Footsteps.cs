/*
 * Fades a footstep loop in and out on a sixteenth-note grid. Start sets up Metronome, which reads
 * the input flags set in Update each frame. It then asks Fade for full volume when the player is
 * grounded and the input value lies between triggerMin and triggerMax, and for silence otherwise.
 * Once the player passes x = -220, a five-second fade to silence runs and the metronome stops.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class Footsteps : MonoBehaviour {
	public float triggerMin;
	public float triggerMax;
	public float bpm;
	[SerializeThis]
	private float bps;
	
	[SerializeThis]
	private AudioSource audioSource;
	
	[SerializeThis]
	private bool fading;
	
	[SerializeThis]
	private CharacterMotor motor;
	
	[SerializeThis]
	private bool ending;
	
	[SerializeThis]
	private GameObject player;
	
	public bool playerInput;
	public bool running;
	
	public Footsteps() {
		bpm = 130.0f;
	}
	
	public virtual void Awake() {
		player = GameObject.FindGameObjectWithTag("Player");
		motor = ((CharacterMotor)(player.GetComponent(typeof(CharacterMotor))));
		audioSource = ((AudioSource)(GetComponent(typeof(AudioSource))));
	}
	
	public virtual void Start() {
		audioSource.volume = 0;
		bps = bpm/60.0f;
		// The interval is a quarter of a beat. At 130 bpm, bps is about 2.17, so Metronome runs
		// about every 0.115 seconds.
		InvokeRepeating("Metronome", 0, 1.0f/bps/4.0f);
	}
	
	public virtual void Metronome() {
		var absSpeed = PlayerVelocityMagnitude();
		if (player.transform.position.x < -220.0f) {
			if (!ending) {
				fading = false;
				StartCoroutine_Auto(Fade(0, 5.0f));
				ending = true;
				CancelInvoke("Metronome");
			}
		} else ending = false;
		// The second else belongs to the !ending test. Once ending, the volume is zeroed only when
		// no fade is running.
		if (!ending) if ((absSpeed > triggerMin) && (absSpeed < triggerMax) && motor.IsGrounded()) {
			StartCoroutine_Auto(Fade(1.0f, 0.5f));
		} else StartCoroutine_Auto(Fade(0, 0.125f)); else if (!fading) audioSource.volume = 0;
	}
	
	/// <summary>
	/// Returns a fixed value from the input flags, not a measured speed: 5 when running, 2 when
	/// moving, -1 with no movement input.
	/// </summary>
	public virtual int PlayerVelocityMagnitude() {
		return playerInput ? (running ? 5 : 2) : - 1;
	}
	
	public virtual void Update() {
		var input = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		if (input != Vector3.zero) playerInput = true; else playerInput = false;
		if (Input.GetButton("RUN")) running = true; else running = false;
	}
	
	public virtual IEnumerator Fade(float dest, float time) {
		// Requests are dropped while another fade runs or when the volume is already at the
		// target. A fast fade-out can therefore wait behind a half-second fade-in.
		if ((audioSource.volume != dest) && !fading) {
			fading = true;
			float eTime = 0;
			var start = audioSource.volume;
			while(eTime < time) {
				eTime += Time.deltaTime;
				// Lerp clamps its factor, so the last frame lands exactly on dest.
				audioSource.volume = Mathf.Lerp(start, dest, eTime/time);
				yield return null;
			}
			fading = false;
		}
	}
}
