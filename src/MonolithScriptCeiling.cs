using UnityEngine;

//Scripts for the monolith

[System.Serializable]
public class MonolithScriptCeiling : MonoBehaviour {
	public float translation = 0;
	public float max = 0;
	public float interval = 7.923117f;
	//initualise variables in start
	public virtual void Start () 
	{
		//set translation to a slow speed per second; each move steps by it times the frame time to transition monolith over period of time
		this.translation = 5.3879247f/1.5f;

	}

	//Moves the monolith up
	public virtual void MoveUp ()
	{
		// Here MoveUp lowers y toward max and MoveDown raises it toward max + interval.
		if(this.transform.position.y > max){
			float y = this.transform.position.y - translation * Time.deltaTime;
			Vector3 position = this.transform.position;
			position.y = y;
			this.transform.position = position;
		}
	}

	//Moves the monolith down
	public virtual void MoveDown()
	{
		// There is no clamp, so the last step can pass the bound by up to translation times that
		// frame's time.
		if (this.transform.position.y < max + interval)
		{
			float y = this.transform.position.y + translation * Time.deltaTime;
			Vector3 position = this.transform.position;
			position.y = y;
			this.transform.position = position;
		}
	}
}
