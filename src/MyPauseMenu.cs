/*
 * A mouse-driven pause menu drawn with Unity's immediate-mode GUI. Update reads the mouse and
 * keyboard and changes shared flags (screenUp, slotSelected, selectedSlot, quickSaveText, aysOn);
 * OnGUI reads those flags each GUI event and draws from them. Escape opens or closes the menu, but
 * only once gameLoaded has been set one second after Start. The three slots save, resume, or start
 * a quit prompt whose Yes/No buttons appear under the slots. Saving and loading both use
 * LevelSerializer with GameController's first slot name as the key, and F1 saves without opening
 * the menu.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class MyPauseMenu : MonoBehaviour {
	
	/// <summary>
	/// Pools that PlayNote picks a random click sound from. Which pool it uses depends on the
	/// current chord, and each pool needs at least one clip.
	/// </summary>
	public AudioClip[] pianoD;
	public AudioClip[] pianoE;
		
		int width;
		int height;
		int center;
		int middle;
		
		Texture2D texWhite;
		Texture2D texBlack;
		Texture2D texGrey;
	
		/// <summary>
		/// Replaced in Start by a quarter of the screen width. The initializer values are only
		/// defaults.
		/// </summary>
		int slotSize = 100;
		int innerSlotSize = 80;
	
		string[] slotBodyText = new string[] {"Save", "Resume", "Quit"};
	
		Vector2[] slotPositions = new Vector2[3];
	
		public GUIStyle textStyle;
		
		public int fontLarge;
		public int fontSmall;
	
		/// <summary>
		/// Indexed in the same loops as slotPositions, so both arrays must keep the same length of
		/// 3.
		/// </summary>
		public bool[] slotSelected = new bool[3];
		/// <summary>
		/// -1 means no slot is chosen. A value of 2 (Quit) is what makes the Yes/No row draw and
		/// respond to clicks.
		/// </summary>
		int selectedSlot = -1;
		public bool[] slotMouseOver = new bool[3];

		public float time1;
		public float timer1;

		public bool quickSaveAllowed;

	
		string[] bottomButtonText = new string[] {"Main Menu", "Quit Game"};

		Vector2[] bottomButtonPositions = new Vector2[2];

		Vector2 bottomButtonSize;

		int bottomButtonSelected = -1;
		bool[] bottomButtonMouseOver = new bool[2];

		
		int borderWidth = 4;
	
	bool screenUp;
	
	bool quickSave;
	
	bool quickSaveText;

	public float textY;

	public string text = "Game saved";

	public float fontSize;
	public float time;
	public float timer;
	
	bool aysUp;

	string aysText = "Are you sure?";
	
	public float aysTextY;

	public bool aysOn;

	bool gameLoaded;

	bool noSave;

		/// <summary>
		/// Locks the cursor from the first frame, so the game starts with the menu closed and the
		/// mouse captured.
		/// </summary>
		void Awake () {
	
			HideCursor();
	
		}

		// Use this for initialization
		void Start () {
		
		width = Screen.width;
		height = Screen.height;
	
		center = width / 2;
		middle = height / 2;
	
		// Example: width 1600 gives slotSize 400, innerSlotSize 396 and gap 100, so the slot
		// centres sit at x = 300, 800 and 1300.
		slotSize = (int)(width * 0.25f);
	
		// Subtracting borderWidth from the full size leaves 2 px of the black outer square visible
		// on each side.
		innerSlotSize = slotSize - borderWidth;
	
		// Make textures
		texWhite = CreateTextureFromColor(Color.white);
		texBlack = CreateTextureFromColor(Color.black);
		texGrey = CreateTextureFromColor(Color.grey);
	
		for (int i = 0; i < slotPositions.Length; i++) {
			
			slotPositions[i].y = middle;
			
		}
		
		for (int i = 0; i < bottomButtonMouseOver.Length; i++) {
		
		bottomButtonMouseOver[i] = false;
		
		}
	
		// The size must be set first, because SetBottomButtonPositions reads bottomButtonSize.x.
		// Both calls also need slotSize and middle to be already computed.
		SetBottomButtonSize ();
		SetBottomButtonPositions ();
	
		int gap = (int)(slotSize * 0.25f);
	
		slotPositions[0].x = center - slotSize - gap;
		slotPositions[1].x = center;
		slotPositions[2].x = center + slotSize + gap;
	
		SetFontSize();
	
	for (int i = 0; i < slotSelected.Length; i++) {
		
		slotSelected[i] = false;
		slotMouseOver[i] = false;
		
	}
		
		textY = height * 0.93f;
		fontSize = height * 0.07f;
		// textStyle is shared with the slot and button labels. Those labels reset its size to
		// fontSmall on every draw, so this value holds only until the first slot is drawn.
		textStyle.fontSize = (int)fontSize;
		
		time = 5;
		time1 = 3;	
		
		aysTextY = height * 0.07f;
		
		LoadOnStart();
		
		// Escape is ignored until this coroutine finishes one second later.
		StartCoroutine(SetGameLoaded());
		
		SetNoSave();

		}
	
	/// <summary>
	/// A saveSlot of -1 switches the menu to "don't save" mode. Slot 0 and F1 then show "Game not
	/// saved" instead of writing a save, and "Yes" quits without saving.
	/// </summary>
	void SetNoSave () {
		
		if (GameController.instance.saveSlot == -1) {
			
			noSave = true;
			
			slotBodyText = new string[] {"Don't Save", "Resume", "Quit"};
			
			text = "Game not saved";
			
		} else {
			
			noSave = false;
			
			slotBodyText = new string[] {"Save", "Resume", "Quit"};
			
			text = "Game saved";
			
		}
		
		
	}
	void SetBottomButtonSize () {
			
		bottomButtonSize = new Vector2(width * 0.25f, width * 0.075f);
	
		}
	
		void SetBottomButtonPositions () {
		
			int gap = (int)(slotSize * 0.25f);
	
			for (int i = 0; i < bottomButtonPositions.Length; i++) {
				
				// Example: height 900 and slotSize 400 put the button row at 450 + 200 + 100 =
				// 750.
				bottomButtonPositions [i].y = middle + slotSize * 0.5f + gap;
				
			}
		
			// With a width of 1600 the buttons are 400x120 and smallGap is 50, which gives centres
			// at 550 and 1050.
			int smallGap = (int) (bottomButtonSize.x * 0.125f);
		
			bottomButtonPositions[0].x = center - bottomButtonSize.x * 0.5f  - smallGap;
			bottomButtonPositions[1].x = center + bottomButtonSize.x * 0.5f + smallGap;
		
		}
	
		void LoadOnStart () {
		
		if (GameController.instance.LoadOnStart() > -1) {
		
		// Loads only the first saved entry stored under slotNames[0], the same name that Save
		// writes to, and then stops.
		foreach (LevelSerializer.SaveEntry entry in LevelSerializer.SavedGames[GameController.instance.slotNames[0]]) {
		
		LevelSerializer.LoadNow(entry.Data);
		
		Debug.Log ("loaded on start");
		
		break;
}
		
		}
		
		}
		
	IEnumerator SetGameLoaded () {
		
		yield return new WaitForSeconds(1);
		
		gameLoaded = true;
		}	
	
	void SetFontSize () {
		
		fontLarge = (int)(height * 0.1f);
		fontSmall = (int)(height * 0.05f);
	
		}

	/// <summary>
	/// Builds a 1x1 texture. Repeat wrapping and Apply let one pixel fill any rect passed to
	/// GUI.DrawTexture.
	/// </summary>
	Texture2D CreateTextureFromColor(Color col) {
		Texture2D result = new Texture2D(1, 1);
		result.SetPixel(0, 0, col);
		result.wrapMode = TextureWrapMode.Repeat;
		result.Apply();

		return result;
		}
	
		Rect CenteredRect (int x, int y, float w, float h) {
		
		// Turns a centre point into a top-left corner. Because w and h are floats, the halving is
		// not truncated.
		return new Rect(x - w/2, y - h / 2, w, h);
		
		}

		void OnGUI () {
		if (screenUp) {
		
		DrawBackground();
		
		DrawSlots();
		
		DrawBottomButtons();
		
		}
		
		if (quickSaveText) {
		
		QuickSaveText ();
		
			// OnGUI runs several times per frame (layout, input, repaint). Counting only Repaint
			// events adds deltaTime once per frame, so the message disappears after `time` seconds
			// (5).
			if (Event.current.type == EventType.Repaint) timer += Time.deltaTime;
			
			if (timer >= time) {
			
			quickSaveText = false;
				
				timer = 0;
			
			}
				
		}
		
		if (aysOn) {
		
		AYSText();
		
		}
		
		}
		
		void DrawBackground () {
		
		GUI.DrawTexture(new Rect(0, 0, width, height), texWhite);
		
	}
	
		void DrawSlots () {
		
			for (int i = 0 ; i < slotPositions.Length; i++) {
			
			DrawSlot(i);
			
			}
		
		}
	
		void DrawSlot (int index) {
		
		bool selected = slotSelected[index];
	
		DrawSlotBox(index, slotPositions[index], selected, slotMouseOver[index]);
	
		DrawSlotBodyText(index, slotPositions[index], selected);
			
		}
	
		/// <summary>
		/// Draws a black square, then a slightly smaller square on top of it. The inner square is
		/// black when selected, grey when hovered and white otherwise, which leaves a border.
		/// </summary>
		void DrawSlotBox (int index, Vector2 position, bool selected, bool mouseOver) {
		
		GUI.color = Color.white;
		
		GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, slotSize, slotSize), texBlack);
	
		Texture2D tex;
		
		if (selected) {
		
		tex = texBlack;
			
		} else {
			
			if (mouseOver) {
			
			tex = texGrey;
			
			} else {
		tex = texWhite;
			
		}
		}

		GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, innerSlotSize, innerSlotSize), tex);
		
		}
	
		void DrawSlotBodyText (int index, Vector2 position, bool selected) {

		if (selected) {
		
		GUI.color = Color.white;
		
		} else {
		
		GUI.color = Color.black;
		}
		
		textStyle.alignment = TextAnchor.MiddleCenter;
		
		textStyle.fontSize = fontSmall;
		
		// The rect is a point at the slot centre. MiddleCenter alignment places the text around
		// it, and white text is used on a selected (black) slot.
		GUI.Label(new Rect(position.x, position.y, 0, 0), slotBodyText[index], textStyle);
	
		}
		
		bool CursorInRect (Rect rect) {
		
		
		// Input.mousePosition counts y from the bottom of the screen, while GUI rects count from
		// the top. The y value is flipped before testing.
		return (rect.Contains(new Vector2(Input.mousePosition.x, UnityEngine.Screen.height - Input.mousePosition.y)));
	
		}
	
		/// <summary>
		/// Several slots could in principle match, but at most one does because the slots don't
		/// overlap. Clicks outside every slot change nothing.
		/// </summary>
		void SelectSlot () {
		
		for (int i = 0; i < slotSelected.Length; i++) {
		
		if (CursorInRect(CenteredRect((int)slotPositions[i].x, (int)slotPositions[i].y, slotSize, slotSize))) {
		
		PlayNote();
			
			UnselectSlots();
		
			UnselectBottomButtons();
		
			slotSelected[i] = true;
		
			selectedSlot = i;
			
				// Slot 2 (Quit) only records selectedSlot here. The SelectBottomButton coroutine,
				// started on the same click right after this method, sees the 2 and shows the
				// prompt.
				if (i == 0){
					
					if (!noSave){
			
			Save(true);

			} else {
				
				quickSaveText = true;
				
						}
					
			SetAYSText(string.Empty);
					
				} else if (i == 1) {
					
					CloseScreen ();
					
					SetAYSText (string.Empty);
				
				}
		
		}
		
		}
	
	}
	
	
	
	void UnselectSlots () {
		
		for (int i = 0; i < slotSelected.Length; i++) {
			
			slotSelected[i] = false;
		}
	}
	
	void UnselectBottomButtons () {
		
		bottomButtonSelected = -1;
	
	}
	
		/// <summary>
		/// Does nothing unless Quit is the selected slot. Each click while it is selected rewrites
		/// the button labels to Yes/No and turns the prompt text on before hit-testing the buttons.
		/// </summary>
		IEnumerator SelectBottomButton () {
		
		if (selectedSlot == 2) {
			
			Prompt();
			
			aysOn = true;
			
			SetAYSText("Are you sure?");
			
		for (int i = 0; i < bottomButtonPositions.Length; i++) {
		
		if (CursorInRect(CenteredRect((int)bottomButtonPositions[i].x, (int)bottomButtonPositions[i].y, bottomButtonSize.x, bottomButtonSize.y))) {
			
		PlayNote();
		
			if (i == 0) {
				
				bottomButtonSelected = 0;
				
				if (!noSave) {
					
					Save(false);
				}
				
				// Application.Quit is delayed until after the next fixed-update step.
				yield return new WaitForFixedUpdate();
				
				Application.Quit();
				
			}
			
			// "No" deselects Quit. This sets selectedSlot back to -1, so DrawBottomButtons stops
			// drawing the row, and it blanks the prompt text.
			if (i == 1) {
				
				bottomButtonSelected = 1;
				
				UnselectSlots();
				
				selectedSlot = -1;
				
				SetAYSText(string.Empty);
			}	
		}
		}
		}
		}
	
		void Prompt () {
		
		SetBottomText ("Yes", "No");
		
		}
		
		void SetBottomText (string op1, string op2) {
		
		bottomButtonText = new string[] {op1, op2};
		
		}
		
		/// <summary>
		/// Runs every frame from Update, even when the menu is closed. The hover flags are
		/// therefore already current when the menu opens.
		/// </summary>
		void MouseOver () {
		
		for (int i = 0; i < slotSelected.Length; i++) {
		
		if (CursorInRect(CenteredRect((int)slotPositions[i].x, (int)slotPositions[i].y, slotSize, slotSize))) {
		
		slotMouseOver[i] = true;
		
		} else {
		
		slotMouseOver[i] = false;
			
		}
		}
		
		}
		
		void SetAYSText (string t) {
		
		aysText = t;
		
		}
		
		void MouseOverBottomButton () {
		
		for (int i = 0; i < bottomButtonPositions.Length; i++) {
		
		if (CursorInRect(CenteredRect((int)bottomButtonPositions[i].x, (int)bottomButtonPositions[i].y, bottomButtonSize.x, bottomButtonSize.y))) {
			
		bottomButtonMouseOver[i] = true;
		
		} else {
		
		bottomButtonMouseOver[i] = false;
		
		
		}
		}
		}
		
		void DrawBottomButtons () {
			
			if (selectedSlot == 2) {
			
		for (int i = 0; i < bottomButtonPositions.Length; i++) {
		
		DrawBottomBox(i, bottomButtonPositions[i], i == bottomButtonSelected, bottomButtonMouseOver[i]);
		
		DrawBottomText(i, bottomButtonPositions[i], i == bottomButtonSelected);
			
		}
		
		}
		}
		
		void DrawBottomBox (int index, Vector2 position, bool selected, bool mouseOver) {
		
		GUI.color = Color.white;
		
		if (mouseOver) {
		
		GUI.color = Color.grey;
			
		}
		
		GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, bottomButtonSize.x, bottomButtonSize.y), texBlack);
	
		Vector2 innerSize = new Vector2(bottomButtonSize.x - borderWidth, bottomButtonSize.y - borderWidth);
	
		// The white inner rect is skipped for a selected button, so the whole button stays black
		// behind its white label.
		if (!selected) {
		
		GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, innerSize.x, innerSize.y), texWhite);
		
		}
		}
	
		void DrawBottomText (int index, Vector2 position, bool selected) {

		if (selected) {
		
		GUI.color = Color.white;
		
		} else {
		
		GUI.color = Color.black;
		}
		
		textStyle.alignment = TextAnchor.MiddleCenter;
		
		textStyle.fontSize = fontSmall;
		
		GUI.Label(new Rect(position.x, position.y, 0, 0), bottomButtonText[index], textStyle);
	
		}
	
	
		
		void Update () {
		
		MouseOver();
		
		MouseOverBottomButton();
		
		// While the menu is closed, any left click locks and hides the cursor again.
		if (!screenUp) {
		
		if (Input.GetMouseButtonDown(0)) {
		
		Screen.lockCursor = true;
		
		Screen.showCursor = false;
		
		}
		
		}
		
		// Closing the menu with Escape also resets the bottom labels, the selection and the
		// prompt. The next opening then starts with no slot chosen.
		if (gameLoaded) {
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			
			screenUp = !screenUp;
			
			if (screenUp) {
				
				ShowCursor();
				
			} else {
				
				HideCursor();
			
				SetBottomText(string.Empty, string.Empty);
			
				UnselectSlots();
			
				selectedSlot = -1;
			
				SetAYSText(string.Empty);
				
			}
		}
			
		if (screenUp) {
		
		if (Input.GetMouseButtonDown(0)) {
			
				SelectSlot();
			
				StartCoroutine(SelectBottomButton());
				
			}
		}
		
		if (Input.GetKeyDown(KeyCode.F1)) {
		
		quickSave = true;
				
		quickSaveText = true;
				
		quickSaveAllowed = true;
		
		} 
		
		// Also runs when the menu is closed. The cursor is hidden again only in that case, so an
		// open menu keeps its visible cursor.
		if (quickSave){
					
					if (!noSave && quickSaveAllowed) {
				
				Save (true);
				
					if (!screenUp) HideCursor();
					
					} else {
						
						quickSaveText = true;
						
					}
					
					quickSave = false;
					}
		
		}
		}
	
	void CloseScreen () {
		
		UnselectSlots ();
		
		screenUp = false;
				
		HideCursor();
		
		}
		
		void Save (bool showText) {
		
		// PlayerName and the save name both come from slotNames[0], which is the key LoadOnStart
		// reads back.
		LevelSerializer.PlayerName = GameController.instance.slotNames[0];
		
			LevelSerializer.SaveGame(GameController.instance.slotNames[0]);
		
		if (showText) {
		
		quickSaveText = true;
		
		}
		
		UnselectSlots ();
		
		}
		
		void QuickSaveText () {
	
		GUI.color = Color.black;
			
		GUI.Label(new Rect(center, textY, 0, 0), text, textStyle);

		}
	
		void AYSText () {
		
		GUI.color = Color.black;
		
		GUI.Label(new Rect(center, aysTextY, 0, 0), aysText, textStyle);
		}
		
		void ShowCursor () {
		
		Screen.showCursor = true;
		
		Screen.lockCursor = false;
		
		}
		
		void HideCursor () {
		
		Screen.showCursor = false;
		
		Screen.lockCursor = true;
		
		}
		
		void PlayNote() {
		
		int chord = MusicControl.instance.GetCurrentChord();
			
		if (chord == 0) {
				
		// Random.Range with integer bounds excludes the upper bound, so the index always lies
		// within the array.
		audio.PlayOneShot(pianoD[UnityEngine.Random.Range(0, pianoD.Length)]);
			
		} else {
			
		audio.PlayOneShot(pianoE[UnityEngine.Random.Range(0, pianoE.Length)]);
			
		}				
	}
	}
