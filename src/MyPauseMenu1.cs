/*
 * Draws and runs an in-game pause menu with Unity's immediate-mode GUI. Escape toggles a white
 * overlay with three square slots for save, resume and quit; picking the quit slot reveals two
 * buttons, one to leave to the save menu and one to close the application. Start sizes everything
 * from the screen resolution, loads the first stored entry under the primary slot name when the
 * game controller asks for it, and enables input one second later. Update turns hover, clicks and
 * keys into selection flags, and OnGUI paints from those flags. Saving, from the menu or F7,
 * writes two named saves through LevelSerializer and shows a timed status line, unless the
 * controller has no save slot.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class MyPauseMenu1 : MonoBehaviour
{
    /// <summary>
    /// Click feedback clips. PlayNote picks a random clip from this array when the music's current
    /// chord is 0, and from pianoE otherwise, so each array needs at least one clip.
    /// </summary>
    public AudioClip[] pianoD;
    public AudioClip[] pianoE;
    private int width;
    private int height;
    private int center;
    private int middle;
    private Texture2D texWhite;
    private Texture2D texBlack;
    private Texture2D texGrey;
    /// <summary>
    /// Placeholder values. Start replaces them with a quarter of the screen width and that value
    /// minus borderWidth.
    /// </summary>
    private int slotSize = 100;
    private int innerSlotSize = 80;
    /// <summary>
    /// Slot labels by index. SelectSlot ties index 0 to saving, 1 to resuming and 2 to revealing
    /// the bottom buttons, and SetNoSave swaps in the no-save wording.
    /// </summary>
    private String[] slotBodyText = new [] {"Save", "Resume", "Save and Quit"};
    private Vector2[] slotPositions = new Vector2[3];
    public GUIStyle textStyle;
    public int fontLarge;
    public int fontSmall;
    public bool[] slotSelected = new bool[3];
    /// <summary>
    /// Index of the last slot clicked, or -1 before any click. UnselectSlots does not reset it, so
    /// a value of 2 keeps the bottom buttons drawn and clickable after the menu is closed and
    /// reopened.
    /// </summary>
    private int selectedSlot = -1;
    public bool[] slotMouseOver = new bool[3];
    private readonly string[] bottomButtonText = new [] {"Main Menu", "Quit Game"};
    private Vector2[] bottomButtonPositions = new Vector2[2];
    private Vector2 bottomButtonSize;
    private int bottomButtonSelected = -1;
    private bool[] bottomButtonMouseOver = new bool[2];
    /// <summary>
    /// Inner boxes are this many pixels smaller than their outer box, which leaves a border of half
    /// this on each side.
    /// </summary>
    private readonly int borderWidth = 4;
    private bool screenUp;
    /// <summary>
    /// Set by F7 and consumed later in the same Update call.
    /// </summary>
    private bool quickSave;
    private bool quickSaveText;
    public float textY;
    public String text = "Game saved";
    public float fontSize;
    /// <summary>
    /// Seconds the status line stays up (5, set in Start) and the seconds it has been shown so far.
    /// </summary>
    public float time;
    public float timer;
    /// <summary>
    /// Becomes true one second after Start. Until then Update ignores Escape, menu clicks and F7.
    /// </summary>
    private bool gameLoaded;
    private bool noSave;

    void Awake()
    {
        HideCursor();
    }
    
    public void Start()
    {
        width = Screen.width;
        height = Screen.height;
        center = width / 2;
        middle = height / 2;
        // Layout comes from the resolution. At 1280x720 a slot is 320 px square with a 316 px
        // face, and the slots centre at x = 240, 640 and 1040 on y = 360, with 80 px gaps.
        slotSize = (int) (width * 0.25f);
        innerSlotSize = slotSize - borderWidth;
        texWhite = CreateTextureFromColor(Color.white);
        texBlack = CreateTextureFromColor(Color.black);
        texGrey = CreateTextureFromColor(Color.gray);
        for (int i = 0; i < slotPositions.Length; i++)
            slotPositions[i].y = middle;
        for (int i = 0; i < bottomButtonMouseOver.Length; i++)
            bottomButtonMouseOver[i] = false;
        // Size must come before positions, because SetBottomButtonPositions reads
        // bottomButtonSize.x for the gap.
        SetBottomButtonSize();
        SetBottomButtonPositions();
        var padding = (int) (slotSize * 0.25f);
        slotPositions[0].x = center - slotSize - padding;
        slotPositions[1].x = center;
        slotPositions[2].x = center + slotSize + padding;
        SetFontSize();
        for (int i = 0; i < slotSelected.Length; i++)
        {
            slotSelected[i] = false;
            slotMouseOver[i] = false;
        }
        textY = height * 0.93f;
        fontSize = height * 0.07f;
        textStyle.fontSize = (int) fontSize;
        time = 5f;
        // Loads first, then starts the one-second input delay, then picks labels from the
        // controller's save slot.
        LoadOnStart();
        StartCoroutine(SetGameLoaded());
        SetNoSave();
    }

    public void SetNoSave()
    {
        // A save slot of -1 means nothing is written. Labels and the status message switch to the
        // no-save wording, and every save path checks noSave before calling Save.
        if (GameController.instance.saveSlot == -1)
        {
            noSave = true;
            slotBodyText = new[] { "Don't Save", "Resume", "Quit" };
            text = "Game not saved";
        }
        else
        {
            noSave = false;
            slotBodyText = new[] { "Save", "Resume", "Save and Quit" };
            text = "Game saved";
        }
    }

    public void SetBottomButtonSize()
    {
        bottomButtonSize = new Vector2(width * 0.25f, width * 0.075f);
    }

    public void SetBottomButtonPositions()
    {
        // At 1280x720 the buttons (320x96) centre at y = 360 + 160 + 80 = 600 and, with a 40 px
        // gap, at x = 440 and 840, leaving 80 px between them.
        var pad = (int) (slotSize * 0.25f);
        for (int i = 0; i < bottomButtonPositions.Length; i++)
            bottomButtonPositions[i].y = middle + slotSize * 0.5f + pad;
        var smallGap = (int) (bottomButtonSize.x * 0.125f);
        bottomButtonPositions[0].x = center - bottomButtonSize.x * 0.5f - smallGap;
        bottomButtonPositions[1].x = center + bottomButtonSize.x * 0.5f + smallGap;
    }

    public void LoadOnStart()
    {
        // A result above -1 asks for a load. Only the first entry stored under slotNames[0] is
        // loaded, and nothing loads if that name has no entries.
        if (GameController.instance.LoadOnStart() > -1)
        {
            foreach(LevelSerializer.SaveEntry entry in LevelSerializer.SavedGames[GameController.instance.slotNames[0]])
            {
                LevelSerializer.LoadNow(entry.Data);
                Debug.Log("loaded on start");
                break;
            }
        }
    }

    public IEnumerator SetGameLoaded()
    {
        yield return new WaitForSeconds(1f);
        gameLoaded = true;
    }

    public void SetFontSize()
    {
        fontLarge = (int) (height * 0.1f);
        fontSmall = (int) (height * 0.05f);
    }

    public Texture2D CreateTextureFromColor(Color col)
    {
        // DrawTexture stretches this single pixel over any rect, which is how the background and
        // every box are filled. Apply uploads the pixel.
        Texture2D result = new Texture2D(1,1);
        result.SetPixel(0,0,col);
        result.wrapMode = TextureWrapMode.Repeat;
        result.Apply();
        return result;
    }

    /// <summary>
    /// Turns a centre point and size into a top-left Rect. For example, centre (640,360) with size
    /// 320 gives (480,200,320,320). Callers truncate float positions to int first.
    /// </summary>
    public Rect CenteredRect(int x, int y, float w, float h) 
    { return new Rect(x - w/2, y - h/2, w, h); }
    
    public void OnGUI()
    {
        if (screenUp)
        {
            DrawBackground();
            DrawSlots();
            DrawBottomButtons();
        }
        if (quickSaveText)
        {
            QuickSaveText();
            // OnGUI runs for several events each frame. Counting only Repaint adds deltaTime once
            // per frame, so the message lasts about time seconds.
            if (Event.current.type == EventType.Repaint) timer += Time.deltaTime;
            if (timer >= time)
            {
                quickSaveText = false;
                timer = 0;
            }
        }
    }

    public void DrawBackground()
    {
        GUI.DrawTexture(new Rect(0, 0, width, height), texWhite);
    }

    public void DrawSlots()
    {
        for (int i = 0; i < slotPositions.Length; i++)
            DrawSlot(i);
    }

    public void DrawSlot(int index)
    {
        bool selected = slotSelected[index];
        DrawSlotBox(index, slotPositions[index], selected, slotMouseOver[index]);
        DrawSlotBodyText(index, slotPositions[index], selected);
    }

    public void DrawSlotBox(int index, Vector2 position, bool selected, bool mouseOver)
    {
        GUI.color = Color.white;
        // A black square goes under an inner face 4 px smaller, leaving a 2 px border. The face is
        // black when selected, grey under the mouse and white otherwise.
        GUI.DrawTexture(CenteredRect((int) position.x, (int) position.y, slotSize, slotSize), texBlack);
        Texture2D texture;
        if (selected)
            texture = texBlack;
        else if (mouseOver)
            texture = texGrey;
        else
            texture = texWhite;
        GUI.DrawTexture(CenteredRect((int) position.x, (int) position.y, innerSlotSize, innerSlotSize), texture);
    }

    public void DrawSlotBodyText(int index, Vector2 position, bool selected)
    {
        if (selected)
            GUI.color = Color.white;
        else
            GUI.color = Color.black;
        textStyle.alignment = TextAnchor.MiddleCenter;
        textStyle.fontSize = fontSmall;
        // A zero-size rect at the slot centre with MiddleCenter alignment anchors the text on that
        // point. The text is white on a selected black face.
        GUI.Label(new Rect(position.x, position.y, 0, 0), slotBodyText[index], textStyle);
    }

    public bool CursorInRect(Rect rect)
    {
        // Input.mousePosition counts y from the bottom, while GUI rects count from the top, so y
        // is flipped before the test.
        var point = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        return rect.Contains(point);
    }

    public void SelectSlot()
    {
        for (int i = 0; i < slotSelected.Length; i++)
            if (CursorInRect(CenteredRect((int) slotPositions[i].x, (int) slotPositions[i].y, slotSize, slotSize)))
            {
                PlayNote();
                UnselectSlots();
                UnselectBottomButtons();
                slotSelected[i] = true;
                selectedSlot = i;
                // Slot 0 saves (Save then clears the highlight), or with no save slot only shows
                // the not-saved message. Slot 1 closes the menu. Slot 2 stays selected, which
                // activates the bottom buttons.
                if (i == 0)
                {
                    if (!noSave) Save(true);
                    else quickSaveText = true;
                }
                else if (i == 1)
                    CloseScreen();
            }
    }

    public void UnselectSlots()
    {
        for (int i = 0; i < slotSelected.Length; i++)
            slotSelected[i] = false;
    }

    public void UnselectBottomButtons()
    {
        bottomButtonSelected = -1;
    }

    public void SelectBottomButton()
    {
        // Each button saves without the status line, then button 0 loads the "savemenu" scene and
        // button 1 quits.
        if (selectedSlot == 2)
        {
            for (int i = 0; i < bottomButtonPositions.Length; i++)
                if (CursorInRect(CenteredRect((int) bottomButtonPositions[i].x, (int) bottomButtonPositions[i].y,
                    bottomButtonSize.x, bottomButtonSize.y)))
                {
                    PlayNote();
                    if (i == 0)
                    {
                        bottomButtonSelected = 0;
                        if (!noSave) Save(false);
                        Application.LoadLevel("savemenu");
                    }
                    if (i == 1)
                    {
                        bottomButtonSelected = 1;
                        if (!noSave) Save(false);
                        Application.Quit();
                    }
                }
        }
    }
     public void MouseOver()
     {
         for (int i = 0; i < slotSelected.Length; i++)
             if (CursorInRect(CenteredRect((int) slotPositions[i].x, (int) slotPositions[i].y, slotSize, slotSize)))
                 slotMouseOver[i] = true;
             else
                 slotMouseOver[i] = false;
     }

     public void MouseOverBottomButton()
     {
         for (int i = 0; i < bottomButtonPositions.Length; i++)
             if (CursorInRect(CenteredRect((int) bottomButtonPositions[i].x, (int) bottomButtonPositions[i].y,
                 bottomButtonSize.x, bottomButtonSize.y)))
                 bottomButtonMouseOver[i] = true;
             else
                 bottomButtonMouseOver[i] = false;
     }

    public void DrawBottomButtons()
    {
        if (selectedSlot == 2)
        {
            for (int i = 0; i < bottomButtonPositions.Length; i++)
            {
                DrawBottomBox(i, bottomButtonPositions[i], i == bottomButtonSelected, bottomButtonMouseOver[i]);
                DrawBottomText(i, bottomButtonPositions[i], i == bottomButtonSelected);
            }
        }
    }

    public void DrawBottomBox(int index, Vector2 position, bool selected, bool mouseOver)
    {
        GUI.color = Color.white;
        // Hover tints the whole button grey through GUI.color. When the button is selected, the
        // white face is skipped, so it shows solid black behind white text.
        if (mouseOver)
            GUI.color = Color.gray;
        GUI.DrawTexture(CenteredRect((int) position.x, (int) position.y, bottomButtonSize.x, bottomButtonSize.y), texBlack);
        var innerSize = new Vector2(bottomButtonSize.x - borderWidth, bottomButtonSize.y - borderWidth);
        if (!selected)
            GUI.DrawTexture(CenteredRect((int) position.x, (int) position.y, innerSize.x, innerSize.y), texWhite);
    }

    public void DrawBottomText(int index, Vector2 position, bool selected)
    {
        if (selected)
            GUI.color = Color.white;
        else
            GUI.color = Color.black;
        textStyle.alignment = TextAnchor.MiddleCenter;
        textStyle.fontSize = fontSmall;
        GUI.Label(new Rect(position.x, position.y, 0, 0), bottomButtonText[index], textStyle);
    }

    public void Update()
    {
        MouseOver();
        MouseOverBottomButton();
        // While the menu is closed, any left click hides and locks the cursor again.
        if (!screenUp)
            if (Input.GetMouseButtonDown(0))
            {
                Screen.lockCursor = true;
                Screen.showCursor = false;
            }
        if (gameLoaded)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                screenUp = !screenUp;
                if (screenUp)
                    ShowCursor();
                else
                    HideCursor();
            }
            if (screenUp)
                if (Input.GetMouseButtonDown(0))
                {
                    SelectSlot();
                    // The slot handler runs first, so a click on slot 2 enables the bottom buttons
                    // before they are tested. Because the buttons sit below the slots, the same
                    // click cannot hit one.
                    SelectBottomButton();
                }
            if (Input.GetKeyDown(KeyCode.F7))
            {
                quickSave = true;
                quickSaveText = true;
            }
            if (quickSave)
            {
                // With a save slot, this saves with the status line and re-hides the cursor only
                // if the menu is closed. Without one, it just shows "Game not saved".
                if (!noSave)
                {
                    Save(true);
                    if (!screenUp) HideCursor();
                }
                else
                    quickSaveText = true;
                quickSave = !quickSave;
            }
        }
    }

    public void CloseScreen()
    {
        UnselectSlots();
        screenUp = false;
        HideCursor();
    }

    public void Save(bool showText)
    {
        // Writes two saves in order, under slotNames[0] and then slotNames[2], setting PlayerName
        // to the same name before each.
        LevelSerializer.PlayerName = GameController.instance.slotNames[0];
        LevelSerializer.SaveGame(GameController.instance.slotNames[0]);
        LevelSerializer.PlayerName = GameController.instance.slotNames[2];
        LevelSerializer.SaveGame(GameController.instance.slotNames[2]);
        if (showText)
            quickSaveText = true;
        UnselectSlots();
    }

    public void QuickSaveText()
    {
        // Draws with the shared textStyle, whose size and alignment are whatever the last menu
        // label set, anchored at x = center.
        GUI.color = Color.black;
        GUI.Label(new Rect(center, textY, 0, 0), text, textStyle);
    }

    public void ShowCursor()
    {
        Screen.showCursor = true;
        Screen.lockCursor = false;
    }

    public void HideCursor()
    {
        Screen.showCursor = false;
        Screen.lockCursor = true;
    }

    public void PlayNote()
    {
        // Random.Range with ints excludes the upper bound, so every clip index can be picked.
        int chord = MusicControl.instance.GetCurrentChord();
        if(chord == 0)
            audio.PlayOneShot(pianoD[Random.Range(0, pianoD.Length)]);
        else audio.PlayOneShot(pianoE[Random.Range(0, pianoE.Length)]);
    }
}
