using UnityEngine;

// Carries the chosen save slot from the save menu into the game level.
[System.Serializable]
public class GameController : MonoBehaviour {
	public string[] slotNames;
	public int saveSlot;
	
	private int loadSlot = -1;
	
	public static GameController instance;
	
	public virtual void Awake() {
		if (instance == null) instance = this;
		else Destroy(gameObject);
		
		DontDestroyOnLoad(this);
	}
	
	public virtual void SetSaveSlot(int s) {
		saveSlot = s;
	}
	
	public virtual void SetLoadOnGameStart(int s) {
		loadSlot = s;
	}
	
	public virtual void DoNotLoadOnStart() {
		loadSlot = -1;
	}
	
	public virtual int LoadOnStart() {
		return loadSlot;
	}
}
