/*
 * Draws a full-screen IMGUI save menu with three square slots, plus a pair of buttons below them
 * that appear only while slot 0 is selected and save slot 0 holds entries. Start reads the screen
 * size and lays everything out. Update tracks hover and sends left clicks to SelectSlot and
 * SelectBottomButton, while OnGUI repaints the background, slots, confirmation overlay and
 * buttons. Shared fields such as selectedSlot, aysUp and bottomButtonText link clicks to what gets
 * drawn. Whether save slot 0 has entries decides if the middle slot exists, and starting or
 * loading a game sets the GameController slot and begins a fade, after which input stops.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveMenu4 : MonoBehaviour {

	/// <summary>
	/// These are only defaults; Start recomputes both from the screen width, keeping the inner
	/// square borderWidth smaller so a black frame shows around it.
	/// </summary>
	private int slotSize = 100, innerSlotSize = 80;



	public GameObject fadeObj;
	public bool fading;
	public AudioClip[] piano;
	//Dimension
	private int width, height;
	/// <summary>
	/// Half the screen width and height in pixels, used as the anchor for all layout.
	/// </summary>
	private int center, middle;
	//Colors
	private Texture2D texWhite, texBlack, texGrey;
	private string[] slotTitle = new string[] { "Slot 1", "Slot 2", "Slot 3" };
	/// <summary>
	/// Body labels indexed by slot; ResetSlotText and RandomOutOfOrder overwrite entries at run
	/// time.
	/// </summary>
	private string[] slotBodyText = new string[] { "New Game", "Continue", "Quit" };
	/// <summary>
	/// Centers of the slot squares in GUI coordinates (origin top-left); all three share the same
	/// y.
	/// </summary>
	private Vector2[] slotPositions = new Vector2[3];
	public GUIStyle textStyle;
	public int fontLarge, fontSmall;
	/// <summary>
	/// SelectSlot clears every flag before setting one, so at most one slot is selected; MouseOver
	/// rewrites the hover flags every frame.
	/// </summary>
	public bool[] slotSelected = new bool[3];
	public bool[] slotMouseOver = new bool[3];
	/// <summary>
	/// -1 means no slot is chosen; SelectBottomButton ignores clicks until this is 0 or more.
	/// </summary>
	private int selectedSlot = -1;
	/// <summary>
	/// The first entry doubles as a mode flag: SelectBottomButton compares it to "Continue" to tell
	/// normal mode from the Yes/No mode set by Prompt.
	/// </summary>
	private string[] bottomButtonText = new string[] { "Continue", "Delete" };
	private Vector2[] bottomButtonPositions = new Vector2[2];
	private Vector2 bottomButtonSize;
	/// <summary>
	/// Index of the button drawn solid black; -1 means none.
	/// </summary>
	private int bottomButtonSelected = -1;
	private bool[] bottomButtonMouseOver = new bool[2];
	private int borderWidth = 4;
	private bool screenUp = true;
	//Are You Sure
	private bool aysUp;
	/// <summary>
	/// Shown by DrawAreYouSure while aysUp is true; SetAYSText replaces it before Prompt.
	/// </summary>
	private string aysText = "Are you sure?";

	/// <summary>
	/// Order matters: slotSize and the button size must exist before SetBottomButtonPositions runs.
	/// Example at 1280x720: slotSize 320, innerSlotSize 316, boxOffset 80, so the slots sit at x =
	/// 240, 640, 1040 and y = 360.
	/// </summary>
	public virtual void Start()
	{
		width = Screen.width;
		height = Screen.height;
		center = width / 2;
		middle = height / 2;
		slotSize = (int)(width * 0.25f);
		innerSlotSize = slotSize - borderWidth;
		//Create the textures we need
		texWhite = CreateTextureFromColor(Color.white);
		texBlack = CreateTextureFromColor(Color.black);
		texGrey = CreateTextureFromColor(Color.gray);
		//Set the slot positions
		for (int i = 0; i < slotPositions.Length; i++)
			slotPositions[i].y = middle;
		int boxOffset = (int)(slotSize * 0.25f);
		slotPositions[0].x = center - slotSize - boxOffset;
		slotPositions[1].x = center;
		slotPositions[2].x = center + slotSize + boxOffset;
		SetFontSize();

		for (int i = 0; i < slotSelected.Length; i++)
		{
			slotSelected[i] = false;
			slotMouseOver[i] = false;
		}
		for (int i = 0; i < bottomButtonMouseOver.Length; i++)
			bottomButtonMouseOver[i] = false;

		SetBottomButtonSize();
		SetBottomButtonPositions();

		Screen.showCursor = true;
		// With no save in slot 0 the middle slot is hidden, so the outer two close up around the
		// center.
		if(!SlotHasSave(0))
		{
			SetSlotPositions2();
		}
		else
		{
			SetSlotPositions3();
		}

	}

	/// <summary>
	/// At 1280 wide this gives 640 - 160 - 40 = 440 and 840; slot 1 keeps its x, since it is
	/// neither drawn nor clickable without a save.
	/// </summary>
	virtual public void SetSlotPositions2()
	{
		int boxOffset = (int)(slotSize * 0.25f);
		slotPositions[0].x = center - slotSize/2f - boxOffset/2f;
		slotPositions[2].x = center + slotSize/2f + boxOffset/2f;
	}

	virtual public void SetSlotPositions3()
	{
		int boxOffset = (int)(slotSize * 0.25f);
		slotPositions[0].x = center - slotSize - boxOffset;
		slotPositions[1].x = center;
		slotPositions[2].x = center + slotSize + boxOffset;
	}

	virtual public void SetBottomButtonSize()
	{
		bottomButtonSize = new Vector2(width * 0.25f, width * 0.075f);
	}

	virtual public void SetBottomText(string op1, string op2)
	{
		bottomButtonText = new string[] { op1, op2 };
	}

	/// <summary>
	/// Buttons sit a quarter-slot below the slots' bottom edge and are split around the center by
	/// an eighth of their width. At 1280x720: size 320x96, y = 360 + 160 + 80 = 600, bOff 40, x =
	/// 440 and 840.
	/// </summary>
	virtual public void SetBottomButtonPositions()
	{
		int boxOffset = (int)(slotSize * 0.25f);
		for (int i = 0; i < bottomButtonPositions.Length; i++)
			bottomButtonPositions[i].y = middle + (slotSize * 0.5f) + boxOffset;
		int bOff = (int)(bottomButtonSize.x * 0.125f);
		bottomButtonPositions[0].x = center - (bottomButtonSize.x * 0.5f) - bOff;
		bottomButtonPositions[1].x = center + (bottomButtonSize.x * 0.5f) + bOff;
	}

	virtual public void SetAYSText(string t)
	{
		aysText = t;
	}

	/// <summary>
	/// Both click handlers see the same click; SelectSlot runs first, so a selectedSlot it sets is
	/// already visible to SelectBottomButton.
	/// </summary>
	virtual public void Update()
	{
		Screen.showCursor = true;
		Screen.lockCursor = false;
		if (screenUp && !fading)
		{
			MouseOver();
			MouseOverBottomButton();
			if (Input.GetMouseButtonDown(0))
			{
				SelectSlot();
				SelectBottomButton();
			}
		}
	}

	/// <summary>
	/// Scales with screen height: 720 gives 72 and 36.
	/// </summary>
	virtual public void SetFontSize()
	{
		fontLarge = (int)(height * 0.10f);
		fontSmall = (int)(height * 0.05f);
	}

	virtual public Texture2D CreateTextureFromColor(Color col)
	{

		// A one-pixel texture drawn into any rect fills it with a single colour; Apply uploads the
		// pixel change.
		Texture2D myTexture = new Texture2D(1, 1);
		myTexture.SetPixel(0, 0, col);
		myTexture.wrapMode = TextureWrapMode.Repeat;
		myTexture.Apply();

		return myTexture;
	}

	/// <summary>
	/// Turns a center point and size into the top-left Rect GUI calls expect; (640, 360, 320, 320)
	/// gives x 480, y 200.
	/// </summary>
	virtual public Rect CenteredRect(int x, int y, float w, float h)
	{
		return new Rect((x - w / 2), (y - h / 2), w, h);
	}
	virtual public void OnGUI()
	{
		GUI.depth = 1;
		if (screenUp)
		{
			DrawBackground();
			DrawSlots();
			DrawAreYouSure();
			DrawBottomButtons();
		}
	}

	virtual public void DrawBackground()
	{
		//White Background
		GUI.DrawTexture(new Rect(0, 0, width, height), texWhite);
	}

	virtual public void DrawSlots()
	{
		for (int i = 0; i < slotPositions.Length; i++)
		{
			// The middle slot is drawn only when save slot 0 has entries.
			if(i == 1)
			{
				if(SlotHasSave(0))
				{
					DrawSlot(i);
				}
			}
			else
			{
				DrawSlot(i);
			}
		}
	}

	virtual public void DrawSlot(int index)
	{
		bool sel = slotSelected[index];
		DrawSlotBox(index, slotPositions[index], sel, slotMouseOver[index]);
		DrawSlotBodyText(index, slotPositions[index], sel);
	}
	virtual public void DrawSlotTitle(int index, Vector2 position)
	{
		GUI.color = Color.black;
		textStyle.alignment = TextAnchor.LowerCenter;
		textStyle.fontSize = fontLarge;
		GUI.Label(new Rect(position.x, position.y - slotSize/2, 0, 0), slotTitle[index], textStyle);
	}
	virtual public void DrawSlotBox(int index, Vector2 position, bool selected, bool mouseOver)
	{
		GUI.color = Color.white;
		// A black square with a smaller square over it leaves a border of borderWidth/2 per side;
		// the inner fill is black when selected, grey on hover, and white otherwise.
		GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, slotSize, slotSize), texBlack);
		Texture2D toShow;
		if (selected)
			toShow = texBlack;
		else if (mouseOver)
			toShow = texGrey;
		else
			toShow = texWhite;
		GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, innerSlotSize, innerSlotSize), toShow);
	}
	virtual public void DrawSlotBodyText(int index, Vector2 position, bool selected)
	{
		// White text on a selected (black) slot keeps the label readable.
		if (selected)
			GUI.color = Color.white;
		else
			GUI.color = Color.black;
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.fontSize = fontSmall;
		GUI.Label(new Rect(position.x, position.y, 0, 0), slotBodyText[index], textStyle);
	}
	virtual public bool CursorInRect(Rect rect)
	{
		// Input.mousePosition counts y up from the bottom, while GUI rects count it down from the
		// top, so y is flipped before the test.
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		return rect.Contains(mousePos);
	}

	virtual public void SelectSlot()
	{
		if (!aysUp)
		{
			for (int i = 0; i < slotSelected.Length; i++)
			{
				// The middle slot only takes clicks when slot 0 has a save, matching what
				// DrawSlots shows.
				if ((i != 1 || SlotHasSave(0)) && CursorInRect(CenteredRect((int)slotPositions[i].x, (int)slotPositions[i].y, slotSize, slotSize)))
				{
					PlayNote();
					UnselectSlots();
					UnselectBottomButtons();
					slotSelected[i] = true;
					selectedSlot = i;
					// Slot 0 starts a fresh game at once when empty; otherwise it raises the
					// confirmation with Yes/No buttons. Slot 1 loads, and slot 2 quits.
					if (i == 0)
					{
						if (!SlotHasSave(0))
						{
							GameController.instance.DoNotLoadOnStart();
							NewGame(i);
						}
						else
						{
							SetAYSText("Starting a new game will delete your progress.\nAre you sure you want to start a new game?");
							Prompt();
						}
					}
					else if (i == 1)
					{
						// i - 1 is 0 here, so both the save slot and the load target are 0.
						SetSaveSlot(i - 1);
						LoadGame(selectedSlot);
					}
					else
						Application.Quit();
				}
			}
		}
	}

	virtual public void RandomOutOfOrder()
	{
		// The integer Range excludes 6, so one of cases 0 to 5 always runs.
		int rand = UnityEngine.Random.Range(0, 6);
		string replace = string.Empty;
		switch (rand)
		{
			case 0:
				replace = "OUtof ORdER";
				break;
			case 1:
				replace = "ouf OFO RDER";
				break;
			case 2:
				replace = "OUT Of OrdeR";
				break;
			case 3:
				replace = "out of ORRrder";
				break;
			case 4:
				replace = "OTU OF ODRER";
				break;
			case 5:
				replace = "OUt of fORDER";
				break;
			default:
				break;
		}
		slotBodyText[2] = replace;
	}

	/// <summary>
	/// Hover is tracked for all three slots, including a hidden middle slot.
	/// </summary>
	virtual public void MouseOver()
	{
		for (int i = 0; i < slotSelected.Length; i++)
		{
			if (CursorInRect(CenteredRect((int)slotPositions[i].x, (int)slotPositions[i].y, slotSize, slotSize)))
				slotMouseOver[i] = true;
			else
				slotMouseOver[i] = false;
		}
	}

	virtual public void UnselectSlots()
	{
		for (int i = 0; i < slotSelected.Length; i++)
			slotSelected[i] = false;
	}

	virtual public void UnselectBottomButtons()
	{
		bottomButtonSelected = -1;
	}

	/// <summary>
	/// In Continue mode, the left button loads and the right deletes save 0 and returns to the
	/// two-slot layout. In Yes/No mode with slot 0 selected, Yes deletes and starts a new game and
	/// No dismisses; with slot 1, Yes deletes and No dismisses.
	/// </summary>
	virtual public void SelectBottomButton()
	{
		if (selectedSlot > -1)
		{
			for (int i = 0; i < bottomButtonPositions.Length; i++)
			{
				if (CursorInRect(CenteredRect((int)bottomButtonPositions[i].x, (int)bottomButtonPositions[i].y, bottomButtonSize.x, bottomButtonSize.y)))
				{
					PlayNote();
					if (bottomButtonText[0] == "Continue")
					{
						if (i == 0)
						{
							bottomButtonSelected = 0;
							LoadGame(selectedSlot);
						}
						if (i == 1)
						{
							bottomButtonSelected = 0;
							DeleteGame(0);
							SetSlotPositions2();
							UnselectSlots();
							ResetBottomButtons();
							selectedSlot = -1;
						}
					}
					else
					{
						if (selectedSlot == 0)
						{
							if (i == 0)
							{
								DeleteGame(0);
								GameController.instance.DoNotLoadOnStart();
								NewGame(0);
							}
							if (i == 1)
							{
								bottomButtonSelected = 1;
								UnselectSlots();
								ResetBottomButtons();
								selectedSlot = -1;
							}
						}
						// This runs after the slot 0 block, which may already have reset
						// selectedSlot to -1, so only one block acts on a click.
						if(selectedSlot == 1)
						{
							if (i == 0)
							{
								bottomButtonSelected = 0;
								DeleteGame(0);
								SetSlotPositions2();
								UnselectSlots();
								ResetBottomButtons();
								selectedSlot = -1;
							}
							if(i == 1)
							{
								bottomButtonSelected = 1;
								UnselectSlots();
								ResetBottomButtons();
								selectedSlot = -1;
							}
						}
					}
				}
			}
		}
	}

	virtual public void MouseOverBottomButton()
	{
		for (int i = 0; i < bottomButtonPositions.Length; i++)
		{
			if (CursorInRect(CenteredRect((int)bottomButtonPositions[i].x, (int)bottomButtonPositions[i].y, bottomButtonSize.x, bottomButtonSize.y)))
				bottomButtonMouseOver[i] = true;
			else
				bottomButtonMouseOver[i] = false;
		}
	}

	virtual public void DrawBottomButtons()
	{
		if(selectedSlot == 0)
		{
			if (SlotHasSave(0))
			{
				for (int i = 0; i < bottomButtonPositions.Length; i++)
				{
					DrawBottomBox(i, bottomButtonPositions[i], (i == bottomButtonSelected), bottomButtonMouseOver[i]);
					DrawBottomText(i, bottomButtonPositions[i], (i == bottomButtonSelected));
				}
			}
		}
	}

	virtual public void DrawBottomBox(int index, Vector2 position, bool selected, bool mouseOver)
	{
		GUI.color = Color.white;
		// Hover tints the whole button grey through GUI.color; an unselected button gets a white
		// inner rect, and a selected one stays solid black.
		if(mouseOver)
			GUI.color = Color.gray;
		GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, bottomButtonSize.x, bottomButtonSize.y), texBlack);
		Vector2 overSize = new Vector2(bottomButtonSize.x - borderWidth, bottomButtonSize.y - borderWidth);
		if (!selected)
			GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, overSize.x, overSize.y), texWhite);

	}
	virtual public void DrawBottomText(int index, Vector2 position, bool selected)
	{
		if (selected)
			GUI.color = Color.white;
		else
			GUI.color = Color.black;
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.fontSize = fontSmall;
		GUI.Label(new Rect(position.x, position.y, 0, 0), bottomButtonText[index], textStyle);
	}

	virtual public void DrawAreYouSure()
	{
		if (aysUp)
		{
			GUI.color = Color.white;
			GUI.DrawTexture(new Rect(0, 0, width, height), texWhite);
			GUI.color = Color.black;
			// Uses whatever alignment and font size textStyle last received; in OnGUI's order that
			// is DrawSlotBodyText's MiddleCenter and fontSmall.
			GUI.Label(new Rect(center, middle, 0, 0), aysText, textStyle);
		}
	}

	virtual public void NewGame(int s)
	{
		SetSaveSlot(s);
		// Starts FadeOut on the fade object; setting fading makes Update ignore input from then
		// on.
		fadeObj.GetComponent<FadeInAndOut>().StartCoroutine(fadeObj.GetComponent<FadeInAndOut>().FadeOut());
		fading = true;
	}

	virtual public void SetSaveSlot(int s)
	{
		GameController.instance.SetSaveSlot(s);
	}

	virtual public void LoadGame(int s)
	{
		// Marks save 0 to load when the game starts, then reuses NewGame's fade with slot 0.
		GameController.instance.SetLoadOnGameStart(0);
		NewGame(0);
	}
	virtual public bool SlotHasSave(int s)
	{
		// True when LevelSerializer lists at least one save under the slot's name from
		// GameController.
		return LevelSerializer.SavedGames[GameController.instance.slotNames[s]].Count > 0;
	}
	virtual public void Prompt()
	{
		aysUp = true;
		// Paired with ResetBottomButtons, which restores the "Continue" text that
		// SelectBottomButton checks.
		SetBottomText("Yes", "No");
	}
	virtual public void ResetBottomButtons()
	{
		aysUp = false;
		bottomButtonText = new string[] { "Continue", "Delete" };
	}

	virtual public void DeleteGame(int s)
	{
		// Deletes only the first entry in the slot's list, then clears selection and resets the
		// label.
		foreach (LevelSerializer.SaveEntry entry in LevelSerializer.SavedGames[GameController.instance.slotNames[s]])
		{
			entry.Delete();
			break;
		}
		UnselectSlots();
		ResetSlotText(s);
	}

	virtual public void ResetSlotText(int s)
	{
		slotBodyText[s] = "New Game";
		// Slot 2 shows "OUT OF ORDER" instead of "New Game".
		if (s == 2)
			slotBodyText[s] = "OUT OF ORDER";
	}
	virtual public bool HasNoSave()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so this is true only once the value 1 is
		// stored.
		return PlayerPrefs.GetInt("Unlocked No Save") == 1;
	}
	
	virtual public void PlayNote()
	{
		// The integer Range excludes piano.Length, so every index it picks is in bounds.
		audio.PlayOneShot(piano[UnityEngine.Random.Range(0, piano.Length)]);
	}
}
