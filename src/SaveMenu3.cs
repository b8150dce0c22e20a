/*
 * Draws a three-box start menu with Unity's immediate-mode GUI: a left box that starts a new game,
 * a middle box that continues and appears only when save slot 0 holds a save, and a right box
 * whose click calls Application.Quit. Start reads the screen size once and derives every size and
 * position from it. Update tracks hover and sends left clicks to SelectSlot and SelectBottomButton
 * while the menu is up and no fade runs. Starting over an existing save raises a Yes/No prompt,
 * and both starting and loading end in NewGame, which begins the fade and sets fading to stop
 * further input.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveMenu3 : MonoBehaviour
{
	public GameObject fadeObj;

	/// <summary>
	/// Set true by NewGame; while true, Update skips all hover and click handling.
	/// </summary>
	public bool fading = false;

	public AudioClip[] piano;

	private int width;

	private int height;

	private int center;

	private int middle;

	private Texture2D texWhite;

	private Texture2D texBlack;

	private Texture2D texGrey;

	private int slotSize = 100;

	private int innerSlotSize = 80;

	private string[] slotTitle = new string[]
	{
		"Slot 1",
		"Slot 2",
		"Slot 3"
	};

	private string[] slotBodyText = new string[]
	{
		"New Game",
		"Continue",
		"Quit"
	};

	/// <summary>
	/// Box centers in GUI pixels, with y measured down from the top of the screen.
	/// </summary>
	private Vector2[] slotPositions = new Vector2[3];

	public GUIStyle textStyle;

	public int fontLarge;

	public int fontSmall;

	public bool[] slotSelected = new bool[3];

	public bool[] slotMouseOver = new bool[3];

	/// <summary>
	/// -1 means no box is chosen; SelectBottomButton does nothing until this is 0 to 2.
	/// </summary>
	private int selectedSlot = -1;

	private string[] bottomButtonText = new string[]
	{
		"Continue",
		"Delete"
	};

	private Vector2[] bottomButtonPositions = new Vector2[2];

	private Vector2 bottomButtonSize;

	private int bottomButtonSelected = -1;

	private bool[] bottomButtonMouseOver = new bool[2];

	private int borderWidth = 4;

	private bool screenUp = true;

	/// <summary>
	/// While true, the prompt covers the screen and SelectSlot ignores clicks on the boxes.
	/// </summary>
	private bool aysUp = false;

	private string aysText = "Are you sure?";

	public virtual void Start()
	{
		width = Screen.width;
		height = Screen.height;
		center = width / 2;
		middle = height / 2;
		slotSize = (int)(width * 0.25f);
		innerSlotSize = slotSize - borderWidth;
		texWhite = CreateTextureFromColor(Color.white);
		texBlack = CreateTextureFromColor(Color.black);
		texGrey = CreateTextureFromColor(Color.gray);
		for (int i = 0; i < slotPositions.Length; i++)
		{
			slotPositions[i].y = middle;
		}
		// For a 1280-wide screen: slotSize 320, gap 80, so the centers are 240, 640 and 1040.
		int gap = (int)(slotSize * 0.25f);
		slotPositions[0].x = center - slotSize - gap;
		slotPositions[1].x = center;
		slotPositions[2].x = center + slotSize + gap;
		SetFontSize();
		for (int i = 0; i < slotSelected.Length; i++)
		{
			slotSelected[i] = false;
			slotMouseOver[i] = false;
		}
		for (int i = 0; i < bottomButtonMouseOver.Length; i++)
		{
			bottomButtonMouseOver[i] = false;
		}
		SetBottomButtonSize();
		SetBottomButtonPositions();
		Screen.showCursor = true;
		// With no save the middle box is hidden, so the outer boxes are pulled in around the
		// center.
		if (!SlotHasSave(0))
		{
			SetSlotPositions2();
		}
		else
		{
			SetSlotPositions3();
		}
	}

	public virtual void SetSlotPositions2()
	{
		int gap = (int)(slotSize * 0.25f);
		// For 1280 wide: centers 440 and 840, so the boxes span 280 to 600 and 680 to 1000,
		// keeping the same 80-pixel gap. The middle x is left as it was.
		slotPositions[0].x = center - slotSize / 2f - gap / 2f;
		slotPositions[2].x = center + slotSize / 2f + gap / 2f;
	}

	public virtual void SetSlotPositions3()
	{
		int gap = (int)(slotSize * 0.25f);
		slotPositions[0].x = center - slotSize - gap;
		slotPositions[1].x = center;
		slotPositions[2].x = center + slotSize + gap;
	}

	public virtual void SetBottomButtonSize()
	{
		// For 1280 wide this gives 320 by 96 pixels.
		bottomButtonSize = new Vector2(width * 0.25f, width * 0.075f);
	}

	public virtual void SetBottomText(string op1, string op2)
	{
		bottomButtonText = new string[]
		{
			op1,
			op2
		};
	}

	public virtual void SetBottomButtonPositions()
	{
		int gap = (int)(slotSize * 0.25f);
		for (int i = 0; i < bottomButtonPositions.Length; i++)
		{
			// Below the boxes: for a 720-high screen, 360 + 160 + 80 = 600.
			bottomButtonPositions[i].y = middle + slotSize * 0.5f + gap;
		}
		// For a 320-wide button, smallGap is 40, giving centers 440 and 840.
		int smallGap = (int)(bottomButtonSize.x * 0.125f);
		bottomButtonPositions[0].x = center - bottomButtonSize.x * 0.5f - smallGap;
		bottomButtonPositions[1].x = center + bottomButtonSize.x * 0.5f + smallGap;
	}

	public virtual void SetAYSText(string t)
	{
		aysText = t;
	}

	public virtual void Update()
	{
		Screen.showCursor = true;
		Screen.lockCursor = false;
		if (screenUp && !fading)
		{
			MouseOver();
			MouseOverBottomButton();
			// SelectSlot runs first, so a selectedSlot it sets is already visible to
			// SelectBottomButton in the same click. The button row begins below the box bottoms,
			// so one click cannot hit both.
			if (Input.GetMouseButtonDown(0))
			{
				SelectSlot();
				SelectBottomButton();
			}
		}
	}

	public virtual void SetFontSize()
	{
		fontLarge = (int)(height * 0.1f);
		fontSmall = (int)(height * 0.05f);
	}

	public virtual Texture2D CreateTextureFromColor(Color col)
	{
		// A 1x1 texture that DrawTexture stretches over any rect as a solid color.
		Texture2D result = new Texture2D(1, 1);
		result.SetPixel(0, 0, col);
		result.wrapMode = TextureWrapMode.Repeat;
		result.Apply();
		return result;
	}

	public virtual Rect CenteredRect(int x, int y, float w, float h)
	{
		// Converts a center point to Rect's top-left origin; callers pass positions truncated to
		// int.
		return new Rect(x - w / 2f, y - h / 2f, w, h);
	}

	public virtual void OnGUI()
	{
		GUI.depth = 1;
		if (screenUp)
		{
			// Later draws land on top, so the prompt covers the boxes while the bottom buttons
			// drawn after it stay visible.
			DrawBackground();
			DrawSlots();
			DrawAreYouSure();
			DrawBottomButtons();
		}
	}

	public virtual void DrawBackground()
	{
		GUI.DrawTexture(new Rect(0f, 0f, width, height), texWhite);
	}

	public virtual void DrawSlots()
	{
		for (int i = 0; i < slotPositions.Length; i++)
		{
			// The middle box is drawn only when slot 0 has a save; SelectSlot applies the same
			// test, so the hidden box cannot be clicked.
			if (i == 1)
			{
				if (SlotHasSave(0))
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

	public virtual void DrawSlot(int index)
	{
		bool selected = slotSelected[index];
		DrawSlotBox(index, slotPositions[index], selected, slotMouseOver[index]);
		DrawSlotBodyText(index, slotPositions[index], selected);
	}

	public virtual void DrawSlotTitle(int index, Vector2 position)
	{
		GUI.color = Color.black;
		textStyle.alignment = TextAnchor.LowerCenter;
		textStyle.fontSize = fontLarge;
		GUI.Label(new Rect(position.x, position.y - slotSize / 2, 0f, 0f), slotTitle[index], textStyle);
	}

	public virtual void DrawSlotBox(int index, Vector2 position, bool selected, bool mouseOver)
	{
		GUI.color = Color.white;
		// Black full square first, then an inner square smaller by borderWidth, leaving a 2-pixel
		// black border on each side. The inner fill is black when selected, grey on hover, white
		// otherwise.
		GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, slotSize, slotSize), texBlack);
		Texture2D image;
		if (selected)
		{
			image = texBlack;
		}
		else if (mouseOver)
		{
			image = texGrey;
		}
		else
		{
			image = texWhite;
		}
		GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, innerSlotSize, innerSlotSize), image);
	}

	public virtual void DrawSlotBodyText(int index, Vector2 position, bool selected)
	{
		if (selected)
		{
			GUI.color = Color.white;
		}
		else
		{
			GUI.color = Color.black;
		}
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.fontSize = fontSmall;
		GUI.Label(new Rect(position.x, position.y, 0f, 0f), slotBodyText[index], textStyle);
	}

	public virtual bool CursorInRect(Rect rect)
	{
		// Input.mousePosition starts at the bottom-left and GUI rects at the top-left, so y is
		// flipped.
		Vector2 position = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		return rect.Contains(position);
	}

	public virtual void SelectSlot()
	{
		if (!aysUp)
		{
			for (int i = 0; i < slotSelected.Length; i++)
			{
				if ((i != 1 || SlotHasSave(0)) && CursorInRect(CenteredRect((int)slotPositions[i].x, (int)slotPositions[i].y, slotSize, slotSize)))
				{
					PlayNote();
					UnselectSlots();
					UnselectBottomButtons();
					slotSelected[i] = true;
					selectedSlot = i;
					// With no save a new game starts at once; with a save the player must confirm
					// first.
					if (i == 0)
					{
						if (!SlotHasSave(0))
						{
							GameController.instance.DoNotLoadOnStart();
							NewGame(0);
						}
						else
						{
							SetAYSText("Starting a new game will delete your progress.\nAre you sure you want to start a new game?");
							Prompt();
						}
					}
					else if (i == 1)
					{
						// Continue selects save slot 0, then loads through the fade.
						SetSaveSlot(0);
						LoadGame(selectedSlot);
					}
					else
					{
						Application.Quit();
					}
				}
			}
		}
	}

	public virtual void RandomOutOfOrder()
	{
		// The upper bound is exclusive, so 0 to 5, one per case.
		int rand = UnityEngine.Random.Range(0, 6);
		string text = string.Empty;
		switch (rand)
		{
		case 0:
			text = "OUtof ORdER";
			break;
		case 1:
			text = "ouf OFO RDER";
			break;
		case 2:
			text = "OUT Of OrdeR";
			break;
		case 3:
			text = "out of ORRrder";
			break;
		case 4:
			text = "OTU OF ODRER";
			break;
		case 5:
			text = "OUt of fORDER";
			break;
		}
		slotBodyText[2] = text;
	}

	public virtual void MouseOver()
	{
		for (int i = 0; i < slotSelected.Length; i++)
		{
			if (CursorInRect(CenteredRect((int)slotPositions[i].x, (int)slotPositions[i].y, slotSize, slotSize)))
			{
				slotMouseOver[i] = true;
			}
			else
			{
				slotMouseOver[i] = false;
			}
		}
	}

	public virtual void UnselectSlots()
	{
		for (int i = 0; i < slotSelected.Length; i++)
		{
			slotSelected[i] = false;
		}
	}

	public virtual void UnselectBottomButtons()
	{
		bottomButtonSelected = -1;
	}

	public virtual void SelectBottomButton()
	{
		if (selectedSlot > -1)
		{
			for (int i = 0; i < bottomButtonPositions.Length; i++)
			{
				if (CursorInRect(CenteredRect((int)bottomButtonPositions[i].x, (int)bottomButtonPositions[i].y, bottomButtonSize.x, bottomButtonSize.y)))
				{
					PlayNote();
					// The first label tells the two modes apart: the default Continue/Delete pair
					// or the Yes/No pair set by Prompt.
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
							// Removing the save also hides the middle box, so the layout switches
							// to two boxes and the selection is cleared.
							DeleteGame(0);
							SetSlotPositions2();
							UnselectSlots();
							ResetBottomButtons();
							selectedSlot = -1;
						}
					}
					else
					{
						// In prompt mode with the left box chosen, Yes starts a fresh game without
						// loading and No dismisses the prompt.
						if (selectedSlot == 0)
						{
							if (i == 0)
							{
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
						// Here Yes deletes the slot 0 save and switches to the two-box layout, and
						// No just dismisses. When No was pressed in the branch above, selectedSlot
						// is already -1, so this branch is skipped.
						if (selectedSlot == 1)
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
							if (i == 1)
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

	public virtual void MouseOverBottomButton()
	{
		for (int i = 0; i < bottomButtonPositions.Length; i++)
		{
			if (CursorInRect(CenteredRect((int)bottomButtonPositions[i].x, (int)bottomButtonPositions[i].y, bottomButtonSize.x, bottomButtonSize.y)))
			{
				bottomButtonMouseOver[i] = true;
			}
			else
			{
				bottomButtonMouseOver[i] = false;
			}
		}
	}

	public virtual void DrawBottomButtons()
	{
		// Selecting the left box with a save always raises the prompt, so in this flow the pair is
		// drawn while Yes/No is showing.
		if (selectedSlot == 0 && SlotHasSave(0))
		{
			for (int i = 0; i < bottomButtonPositions.Length; i++)
			{
				DrawBottomBox(i, bottomButtonPositions[i], i == bottomButtonSelected, bottomButtonMouseOver[i]);
				DrawBottomText(i, bottomButtonPositions[i], i == bottomButtonSelected);
			}
		}
	}

	public virtual void DrawBottomBox(int index, Vector2 position, bool selected, bool mouseOver)
	{
		GUI.color = Color.white;
		// On hover GUI.color tints the whole button grey.
		if (mouseOver)
		{
			GUI.color = Color.gray;
		}
		GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, bottomButtonSize.x, bottomButtonSize.y), texBlack);
		Vector2 innerSize = new Vector2(bottomButtonSize.x - borderWidth, bottomButtonSize.y - borderWidth);
		// Leaving out the white inner fill shows a selected button as solid black; DrawBottomText
		// then switches its label to white.
		if (!selected)
		{
			GUI.DrawTexture(CenteredRect((int)position.x, (int)position.y, innerSize.x, innerSize.y), texWhite);
		}
	}

	public virtual void DrawBottomText(int index, Vector2 position, bool selected)
	{
		if (selected)
		{
			GUI.color = Color.white;
		}
		else
		{
			GUI.color = Color.black;
		}
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.fontSize = fontSmall;
		GUI.Label(new Rect(position.x, position.y, 0f, 0f), bottomButtonText[index], textStyle);
	}

	public virtual void DrawAreYouSure()
	{
		if (aysUp)
		{
			GUI.color = Color.white;
			// The prompt label uses textStyle as DrawSlotBodyText last left it, so it is centered
			// in the small font.
			GUI.DrawTexture(new Rect(0f, 0f, width, height), texWhite);
			GUI.color = Color.black;
			GUI.Label(new Rect(center, middle, 0f, 0f), aysText, textStyle);
		}
	}

	public virtual void NewGame(int s)
	{
		SetSaveSlot(s);
		// The coroutine is started on the fade component itself, so it runs on that object.
		fadeObj.GetComponent<FadeInAndOut>().StartCoroutine(fadeObj.GetComponent<FadeInAndOut>().FadeOut());
		fading = true;
	}

	public virtual void SetSaveSlot(int s)
	{
		GameController.instance.SetSaveSlot(s);
	}

	public virtual void LoadGame(int s)
	{
		// Marks the controller to load slot 0 at game start, then fades out through NewGame.
		GameController.instance.SetLoadOnGameStart(0);
		NewGame(0);
	}

	public virtual bool SlotHasSave(int s)
	{
		// True when at least one saved entry is listed under the name for slot s.
		return LevelSerializer.SavedGames[GameController.instance.slotNames[s]].Count > 0;
	}

	public virtual void Prompt()
	{
		aysUp = true;
		SetBottomText("Yes", "No");
	}

	public virtual void ResetBottomButtons()
	{
		aysUp = false;
		bottomButtonText = new string[]
		{
			"Continue",
			"Delete"
		};
	}

	public virtual void DeleteGame(int s)
	{
		// Only the first entry under the slot's name is deleted; the loop breaks after it.
		foreach (LevelSerializer.SaveEntry entry in LevelSerializer.SavedGames[GameController.instance.slotNames[s]])
		{
			entry.Delete();
			break;
		}
		UnselectSlots();
		ResetSlotText(s);
	}

	public virtual void ResetSlotText(int s)
	{
		// Slot 2 gets its own label instead of the new-game text.
		slotBodyText[s] = "New Game";
		if (s == 2)
		{
			slotBodyText[s] = "OUT OF ORDER";
		}
	}

	public virtual bool HasNoSave()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so this is false until the pref is set
		// to 1.
		return PlayerPrefs.GetInt("Unlocked No Save") == 1;
	}

	public virtual void PlayNote()
	{
		// Range's exclusive upper bound lets any clip index be chosen.
		audio.PlayOneShot(piano[UnityEngine.Random.Range(0, piano.Length)]);
	}

	public virtual void Main()
	{
	}
}
