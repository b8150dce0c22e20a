/*
 * Keeps the vps objects inactive until a BouncyMagic collider first enters this trigger, then
 * activates all of them once.
 */
using UnityEngine;

[System.Serializable]
public class KitVolumePoints : MonoBehaviour {
	public GameObject[] vps;
	[SerializeThis]
	private bool vpsActive;
	
	public virtual void Start() {
		// vpsActive is false unless set otherwise, so this normally deactivates every entry at
		// Start.
		for (int i = 0; i < vps.Length; i++) vps[i].active = vpsActive;
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if ((other.tag == "BouncyMagic") && !vpsActive) {
			for (int i = 0; i < vps.Length; i++) vps[i].active = true;
			vpsActive = true;
		}
	}
}
