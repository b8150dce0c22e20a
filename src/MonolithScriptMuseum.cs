using UnityEngine;

//Scripts for the monolith

[System.Serializable]
public class MonolithScriptMuseum : MonoBehaviour {
	public float translation = 0;

	//initualise variables in start
	public virtual void Start () 
	{
		//set translation to a slow speed per second; each move steps by it times the frame time to transition monolith over period of time
		this.translation = 5.3879247f/1.5f;
	}

	//Moves the monolith up
	public virtual void MoveUp ()
	{
		// The bounds lie 7.923117 apart, the interval the other monoliths use.
		if(this.transform.position.y < -2.776432f){
			float y = this.transform.position.y + translation * Time.deltaTime;
			Vector3 position = this.transform.position;
			position.y = y;
			this.transform.position = position;
		}
	}

	//Moves the monolith down
	public virtual void MoveDown()
	{
		// There is no clamp, so the last step can pass this bound by up to one frame's step.
		if(this.transform.position.y > -10.699549f){
			float y = this.transform.position.y - translation * Time.deltaTime;
			Vector3 position = this.transform.position;
			position.y = y;
			this.transform.position = position;
		}
	}
}
