using UnityEngine;

//Scripts for the monolith

[System.Serializable]
public class MonolithZScriptSouthWall : MonoBehaviour {
	public float translation = 0;
	public float max = 0;
	public float min = 0;
	public float interval = 7.923117f;
	//initualise variables in start
	public virtual void Start () 
	{
		//set translation to a slow speed per second; each move steps by it times the frame time to transition monolith over period of time
		this.translation = 5.3879247f/1.5f;
		
		this.min = this.max - interval;
	}

	//Moves the monolith up
	public virtual void MoveUp ()
	{
		// South wall runs the other way: MoveUp lowers z toward max and clamps there.
		if (this.transform.position.z > max)
		{
			float z = this.transform.position.z - translation * Time.deltaTime;
			Vector3 position = this.transform.position;
			position.z = z;
			this.transform.position = position;
		}
		
		if(this.transform.position.z < max){
			Vector3 position = this.transform.position;
			position.z = max;
			this.transform.position = position;
		}
	}

	//Moves the monolith down
	public virtual void MoveDown()
	{
		// MoveDown raises z toward max + interval and clamps at that bound; min plays no part
		// here.
		if (this.transform.position.z < max + interval)
		{
			float z = this.transform.position.z + translation * Time.deltaTime;
			Vector3 position = this.transform.position;
			position.z = z;
			this.transform.position = position;
		}
		
		if(this.transform.position.z > max + interval){
			Vector3 position = this.transform.position;
			position.z = max + interval;
			this.transform.position = position;
		}
	}
}
