using UnityEngine;

//Scripts for the monolith

[System.Serializable]
public class MonolithScript : MonoBehaviour {
	public float translation = 0;
	public float max = 0;
	public float min = 0;
	public float interval = 7.923117f;

	public bool disableCollider = true;

	//initualise variables in start
	public virtual void Start () 
	{
		//set translation to a slow speed per second; each move steps by it times the frame time to transition monolith over period of time
		this.translation = 5.3879247f/1.5f;
		
		// max must be set before Start; max 10 gives min 10 - 7.923117 = 2.076883.
		this.min = this.max - interval;
	}

	public virtual void Update ()
	{
		if(disableCollider){
			// At or below min the collider only triggers and blocks nothing; above min it is solid
			// again.
			if(this.transform.position.y <= min){	
				this.collider.isTrigger = true;
			} else if (this.transform.position.y > min){
				this.collider.isTrigger = false;
			} 
		}
	}

	//Moves the monolith up
	public virtual void MoveUp ()
	{
		// One step per call, then a clamp so a long frame's overshoot lands exactly on max.
		if (this.transform.position.y < max)
		{
			float y = this.transform.position.y + translation * Time.deltaTime;
			Vector3 position = this.transform.position;
			position.y = y;
			this.transform.position = position;
		}
		
		if(this.transform.position.y > max){
			Vector3 position = this.transform.position;
			position.y = max;
			this.transform.position = position;
		}
	}

	//Moves the monolith down
	public virtual void MoveDown()
	{
		// One step per call, then a clamp so a long frame's overshoot lands exactly on min.
		if (this.transform.position.y > min)
		{
			float y = this.transform.position.y - translation * Time.deltaTime;
			Vector3 position = this.transform.position;
			position.y = y;
			this.transform.position = position;
		}
		
		if(this.transform.position.y < min){
			Vector3 position = this.transform.position;
			position.y = min;
			this.transform.position = position;
		}
	}
}
