/*
 * Animates the object's local x scale between min and max over 1.5 seconds with a coroutine. Start
 * snaps x to min. Scale and Descale launch ChangeSize only when no run is active and the target
 * bound isn't reached yet. The expanding flag stays true until the run ends.
 */
using UnityEngine;
using System.Collections;

//Scripts for the monolith

[System.Serializable]
public class MonolithScale : MonoBehaviour {
	public float scale;
	public float max = 12.91702f;
	public float min = 3.676177f;
	public bool expanding = false;

	public virtual void Start(){
		scale = 3.5919497f;
		if(max == 0) max = 12.91702f;
		if(min == 0) min = 3.676177f;
		Vector3 localScale = this.transform.localScale;
		localScale.x = min;
		this.transform.localScale = localScale;
	}

	public virtual void Scale(){
		if(!expanding){
			if(this.transform.localScale.x < max){
				StartCoroutine("ChangeSize", true);
			}
		}
	}

	public virtual void Descale(){
		if(!expanding){
			if(this.transform.localScale.x > min){
				StartCoroutine("ChangeSize", false);
			}
		}
	}

	public virtual IEnumerator ChangeSize(bool expand){
		expanding = true;
		float time = 1.5f;
		float eTime = 0.0f;
		
		float startScale = min;
		float endScale = max;
		if(expand == false){
			startScale = endScale;
			endScale = min;
		}
		
		while(eTime < time){
			eTime += Time.deltaTime;
			Vector3 localScale = this.transform.localScale;
			// Lerp clamps eTime/time to 1, so an overshooting last frame lands exactly on
			// endScale; at 0.75 seconds x is halfway.
			localScale.x = Mathf.Lerp(startScale, endScale, eTime/time);
			this.transform.localScale = localScale;
			yield return null;
		}
		
		expanding = false;
	}
}
