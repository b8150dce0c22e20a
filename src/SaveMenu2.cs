/*
 * Draws a full-screen save menu with Unity's immediate-mode GUI and turns clicks into new game,
 * continue, delete or quit actions, with every save operation aimed at save slot 0. Start sizes
 * everything from the screen resolution and picks a two-box or three-box layout, depending on
 * whether slot 0 already holds a save. Update refreshes hover flags and, on a left click, runs
 * SelectSlot and then SelectBottomButton. OnGUI draws from the same positions and flags. The
 * fields selectedSlot, aysUp and bottomButtonText hold the confirmation state, and starting or
 * loading a game sets fading, which stops all further input handling.
 */
using System;

[System.Serializable]
public class SaveMenu2 : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Object carrying the FadeInAndOut component whose FadeOut coroutine NewGame starts.
    /// </summary>
    public UnityEngine.GameObject fadeObj;

    /// <summary>
    /// Set by NewGame once a fade-out begins; while true, Update skips hover and click handling.
    /// </summary>
    public bool fading;

    /// <summary>
    /// Clips PlayNote picks from at random; it needs at least one entry.
    /// </summary>
    public UnityEngine.AudioClip[] piano;

    private int width;

    private int height;

    /// <summary>
    /// Horizontal screen centre in pixels, width / 2.
    /// </summary>
    private int center;

    /// <summary>
    /// Vertical screen centre in pixels, height / 2; all three boxes sit on this line.
    /// </summary>
    private int middle;

    private UnityEngine.Texture2D texWhite;

    private UnityEngine.Texture2D texBlack;

    private UnityEngine.Texture2D texGrey;

    /// <summary>
    /// Overwritten in Start with a quarter of the screen width; the initial value only matters
    /// before Start runs.
    /// </summary>
    private int slotSize = 100;

    /// <summary>
    /// Start sets this to slotSize - borderWidth, which leaves a 2 px black frame on each side.
    /// </summary>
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
    /// Centre points of the three boxes: index 0 is New Game, 1 is Continue and 2 is Quit, matching
    /// slotBodyText.
    /// </summary>
    private UnityEngine.Vector2[] slotPositions = new UnityEngine.Vector2[3];

    public UnityEngine.GUIStyle textStyle;

    public int fontLarge;

    public int fontSmall;

    public bool[] slotSelected = new bool[3];

    public bool[] slotMouseOver = new bool[3];

    /// <summary>
    /// Index of the clicked box, or -1 when none; SelectBottomButton does nothing while it is -1.
    /// </summary>
    private int selectedSlot = -1;

    /// <summary>
    /// The first entry doubles as a mode flag: "Continue" means normal mode, and anything else
    /// means the Yes/No prompt is active.
    /// </summary>
    private string[] bottomButtonText = new string[]
    {
        "Continue", 

        "Delete"
    };

    private UnityEngine.Vector2[] bottomButtonPositions = new UnityEngine.Vector2[2];

    private UnityEngine.Vector2 bottomButtonSize;

    /// <summary>
    /// -1 means no bottom button is drawn as selected; DrawBottomButtons compares each index
    /// against this value.
    /// </summary>
    private int bottomButtonSelected = -1;

    private bool[] bottomButtonMouseOver = new bool[2];

    private int borderWidth = 4;

    private bool screenUp = true;

    /// <summary>
    /// True while the confirmation prompt is shown; it blocks SelectSlot and makes DrawAreYouSure
    /// cover the boxes.
    /// </summary>
    private bool aysUp;

    private string aysText = "Are you sure?";

    /// <summary>
    /// Order matters here: slotSize must be set before innerSlotSize, the gaps and the
    /// bottom-button positions, and SetBottomButtonSize must run before SetBottomButtonPositions,
    /// which reads the size.
    /// </summary>
    public virtual void Start()
    {
        this.width = UnityEngine.Screen.width;
        this.height = UnityEngine.Screen.height;
        this.center = this.width / 2;
        this.middle = this.height / 2;
        // Example: a screen 1280 px wide gives a slotSize of 320 and an innerSlotSize of 316.
        this.slotSize = (int)(this.width * 0.25f);
        this.innerSlotSize = this.slotSize - this.borderWidth;
        this.texWhite = this.CreateTextureFromColor(UnityEngine.Color.white);
        this.texBlack = this.CreateTextureFromColor(UnityEngine.Color.black);
        this.texGrey = this.CreateTextureFromColor(UnityEngine.Color.gray);
        for (int i = 0; i < this.slotPositions.Length; i++)
        {
            this.slotPositions[i].y = this.middle;
        }
        // A gap of a quarter of a box, 80 px for 320 px boxes, gives x values of 240, 640 and
        // 1040.
        int gap = (int)(this.slotSize * 0.25f);
        this.slotPositions[0].x = this.center - this.slotSize - gap;
        this.slotPositions[1].x = this.center;
        this.slotPositions[2].x = this.center + this.slotSize + gap;
        this.SetFontSize();
        for (int j = 0; j < this.slotSelected.Length; j++)
        {
            this.slotSelected[j] = false;
            this.slotMouseOver[j] = false;
        }
        for (int k = 0; k < this.bottomButtonMouseOver.Length; k++)
        {
            this.bottomButtonMouseOver[k] = false;
        }
        this.SetBottomButtonSize();
        this.SetBottomButtonPositions();
        UnityEngine.Screen.showCursor = true;
        // Logs true for each slot that reports a save.
        for (int l = 0; l < 3; l++)
        {
            if (this.SlotHasSave(l))
            {
                UnityEngine.Debug.Log(this.SlotHasSave(l));
            }
        }
        // With no save in slot 0 the Continue box is hidden, so the two remaining boxes are pulled
        // together around the centre.
        if (!this.SlotHasSave(0))
        {
            this.SetSlotPositions2();
        }
        else
        {
            this.SetSlotPositions3();
        }
    }

    /// <summary>
    /// Centres boxes 0 and 2 as a pair, each half a box plus half a gap from the centre: 640 ∓ (160
    /// + 40) gives 440 and 840. Box 1 keeps its old x but is neither drawn nor clickable while slot
    /// 0 is empty.
    /// </summary>
    public virtual void SetSlotPositions2()
    {
        int gap = (int)(this.slotSize * 0.25f);
        this.slotPositions[0].x = this.center - this.slotSize / 2f - gap / 2f;
        this.slotPositions[2].x = this.center + this.slotSize / 2f + gap / 2f;
    }

    /// <summary>
    /// Restores the three-across layout used in Start.
    /// </summary>
    public virtual void SetSlotPositions3()
    {
        int gap = (int)(this.slotSize * 0.25f);
        this.slotPositions[0].x = this.center - this.slotSize - gap;
        this.slotPositions[1].x = this.center;
        this.slotPositions[2].x = this.center + this.slotSize + gap;
    }

    public virtual void SetBottomButtonSize()
    {
        // A quarter of the width by 7.5% of the width, for example 320 × 96 on a 1280 px screen.
        this.bottomButtonSize = new UnityEngine.Vector2(this.width * 0.25f, this.width * 0.075f);
    }

    /// <summary>
    /// Replaces the array rather than editing it in place; Prompt passes "Yes" and "No", which
    /// switches SelectBottomButton into prompt mode.
    /// </summary>
    public virtual void SetBottomText(string op1, string op2)
    {
        this.bottomButtonText = new string[]
        {
            op1, 

            op2
        };
    }

    /// <summary>
    /// Places the button row one gap below the lower edge of the boxes: with height 720 and
    /// slotSize 320 that is 360 + 160 + 80 = 600. The two buttons sit one button-half plus an
    /// eighth of a button either side of centre, which gives x = 440 and 840.
    /// </summary>
    public virtual void SetBottomButtonPositions()
    {
        int gap = (int)(this.slotSize * 0.25f);
        for (int i = 0; i < this.bottomButtonPositions.Length; i++)
        {
            this.bottomButtonPositions[i].y = this.middle + this.slotSize * 0.5f + gap;
        }
        int smallGap = (int)(this.bottomButtonSize.x * 0.125f);
        this.bottomButtonPositions[0].x = this.center - this.bottomButtonSize.x * 0.5f - smallGap;
        this.bottomButtonPositions[1].x = this.center + this.bottomButtonSize.x * 0.5f + smallGap;
    }

    public virtual void SetAYSText(string t)
    {
        this.aysText = t;
    }

    /// <summary>
    /// Cursor visibility and lock are forced every frame, so other scripts cannot leave the cursor
    /// hidden or locked on this screen.
    /// </summary>
    public virtual void Update()
    {
        UnityEngine.Screen.showCursor = true;
        UnityEngine.Screen.lockCursor = false;
        if (this.screenUp)
        {
            if (!this.fading)
            {
                this.MouseOver();
                this.MouseOverBottomButton();
                // Both handlers see the same click. SelectSlot acts first, so a click that raises
                // the prompt is also tested against the bottom buttons, which lie below the boxes.
                if (UnityEngine.Input.GetMouseButtonDown(0))
                {
                    this.SelectSlot();
                    this.SelectBottomButton();
                }
            }
        }
    }

    /// <summary>
    /// Sizes scale with screen height: 720 px gives 72 and 36.
    /// </summary>
    public virtual void SetFontSize()
    {
        this.fontLarge = (int)(this.height * 0.1f);
        this.fontSmall = (int)(this.height * 0.05f);
    }

    /// <summary>
    /// Builds a 1×1 texture; GUI.DrawTexture stretches it to fill any rectangle with a solid
    /// colour.
    /// </summary>
    public virtual UnityEngine.Texture2D CreateTextureFromColor(UnityEngine.Color col)
    {
        UnityEngine.Texture2D texture2D = new UnityEngine.Texture2D(1, 1);
        texture2D.SetPixel(0, 0, col);
        texture2D.wrapMode = UnityEngine.TextureWrapMode.Repeat;
        texture2D.Apply();
        return texture2D;
    }

    /// <summary>
    /// Turns a centre point and a size into a top-left Rect: x = 640 and w = 320 span 480 to 800.
    /// </summary>
    public virtual UnityEngine.Rect CenteredRect(int x, int y, float w, float h)
    {
        return new UnityEngine.Rect(x - w / 2f, y - h / 2f, w, h);
    }

    public virtual void OnGUI()
    {
        // GUI scripts with a lower depth draw over this menu.
        UnityEngine.GUI.depth = 1;
        if (this.screenUp)
        {
            // Draw order sets the layering: the prompt's white sheet covers the boxes, but the
            // bottom buttons are drawn after it and stay visible.
            this.DrawBackground();
            this.DrawSlots();
            this.DrawAreYouSure();
            this.DrawBottomButtons();
        }
    }

    public virtual void DrawBackground()
    {
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, this.width, this.height), this.texWhite);
    }

    public virtual void DrawSlots()
    {
        for (int i = 0; i < this.slotPositions.Length; i++)
        {
            // The Continue box only exists when slot 0 has a save; SelectSlot applies the same
            // test, so drawing and clicking agree.
            if (i == 1)
            {
                if (this.SlotHasSave(0))
                {
                    this.DrawSlot(i);
                }
            }
            else
            {
                this.DrawSlot(i);
            }
        }
    }

    public virtual void DrawSlot(int index)
    {
        bool selected = this.slotSelected[index];
        this.DrawSlotBox(index, this.slotPositions[index], selected, this.slotMouseOver[index]);
        this.DrawSlotBodyText(index, this.slotPositions[index], selected);
    }

    /// <summary>
    /// Puts the title text just above the box's top edge by using a zero-size rect with LowerCenter
    /// alignment.
    /// </summary>
    public virtual void DrawSlotTitle(int index, UnityEngine.Vector2 position)
    {
        UnityEngine.GUI.color = UnityEngine.Color.black;
        this.textStyle.alignment = UnityEngine.TextAnchor.LowerCenter;
        this.textStyle.fontSize = this.fontLarge;
        UnityEngine.GUI.Label(new UnityEngine.Rect(position.x, position.y - this.slotSize / 2, 0f, 0f), this.slotTitle[index], this.textStyle);
    }

    /// <summary>
    /// A full-size black square is drawn first, and a slightly smaller square on top shows the
    /// state. Selected gives all black, hovered gives grey and idle gives white, with selection
    /// taking priority over hover.
    /// </summary>
    public virtual void DrawSlotBox(int index, UnityEngine.Vector2 position, bool selected, bool mouseOver)
    {
        UnityEngine.GUI.color = UnityEngine.Color.white;
        UnityEngine.GUI.DrawTexture(this.CenteredRect((int)position.x, (int)position.y, this.slotSize, this.slotSize), this.texBlack);
        UnityEngine.Texture2D texture;
        if (selected)
        {
            texture = this.texBlack;
        }
        else if (mouseOver)
        {
            texture = this.texGrey;
        }
        else
        {
            texture = this.texWhite;
        }
        UnityEngine.GUI.DrawTexture(this.CenteredRect((int)position.x, (int)position.y, this.innerSlotSize, this.innerSlotSize), texture);
    }

    /// <summary>
    /// Text is white on a selected (black) box and black otherwise, so it stays readable.
    /// </summary>
    public virtual void DrawSlotBodyText(int index, UnityEngine.Vector2 position, bool selected)
    {
        if (selected)
        {
            UnityEngine.GUI.color = UnityEngine.Color.white;
        }
        else
        {
            UnityEngine.GUI.color = UnityEngine.Color.black;
        }
        this.textStyle.alignment = UnityEngine.TextAnchor.MiddleCenter;
        this.textStyle.fontSize = this.fontSmall;
        // A zero-size rect pins the text to the box centre; MiddleCenter alignment spreads it
        // around that point.
        UnityEngine.GUI.Label(new UnityEngine.Rect(position.x, position.y, 0f, 0f), this.slotBodyText[index], this.textStyle);
    }

    /// <summary>
    /// Input.mousePosition counts y from the bottom of the screen, while GUI Rects count from the
    /// top, so y is flipped before testing. For example, a mouse y of 100 on a 720 px screen
    /// becomes 620.
    /// </summary>
    public virtual bool CursorInRect(UnityEngine.Rect rect)
    {
        UnityEngine.Vector2 point = new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y);
        return rect.Contains(point);
    }

    /// <summary>
    /// Ignored while the prompt is up. The hit test uses the full outer box size, so the 2 px frame
    /// counts as part of the box.
    /// </summary>
    public virtual void SelectSlot()
    {
        if (!this.aysUp)
        {
            for (int i = 0; i < this.slotSelected.Length; i++)
            {
                if ((i != 1 || this.SlotHasSave(0)) && this.CursorInRect(this.CenteredRect((int)this.slotPositions[i].x, (int)this.slotPositions[i].y, this.slotSize, this.slotSize)))
                {
                    this.PlayNote();
                    // Clearing earlier selections first keeps at most one box marked as selected.
                    this.UnselectSlots();
                    this.UnselectBottomButtons();
                    this.slotSelected[i] = true;
                    this.selectedSlot = i;
                    if (i == 0)
                    {
                        if (!this.SlotHasSave(0))
                        {
                            // An empty slot 0 starts a new game at once, with no confirmation.
                            GameController.instance.DoNotLoadOnStart();
                            this.NewGame(0);
                        }
                        else
                        {
                            // An existing save goes through the prompt instead; the answer arrives
                            // as a click on the Yes or No bottom button.
                            this.SetAYSText("Starting a new game will delete your progress.\nAre you sure you want to start a new game?");
                            this.Prompt();
                        }
                    }
                    else if (i == 1)
                    {
                        this.SetSaveSlot(0);
                        this.LoadGame(this.selectedSlot);
                    }
                    else
                    {
                        // Has no effect inside the editor; it only closes a built player.
                        UnityEngine.Application.Quit();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Random.Range with integer bounds excludes the upper bound, so rand is 0 to 5 and exactly one
    /// of the six strings is chosen for box 2's text.
    /// </summary>
    public virtual void RandomOutOfOrder()
    {
        int rand = UnityEngine.Random.Range(0, 6);
        string text = string.Empty;
        if (rand != 0)
        {
            if (rand != 1)
            {
                if (rand != 2)
                {
                    if (rand != 3)
                    {
                        if (rand != 4)
                        {
                            if (rand == 5)
                            {
                                text = "OUt of fORDER";
                            }
                        }
                        else
                        {
                            text = "OTU OF ODRER";
                        }
                    }
                    else
                    {
                        text = "out of ORRrder";
                    }
                }
                else
                {
                    text = "OUT Of OrdeR";
                }
            }
            else
            {
                text = "ouf OFO RDER";
            }
        }
        else
        {
            text = "OUtof ORdER";
        }
        this.slotBodyText[2] = text;
    }

    /// <summary>
    /// Recomputes all three hover flags every frame, including box 1 while it is hidden.
    /// </summary>
    public virtual void MouseOver()
    {
        for (int i = 0; i < this.slotSelected.Length; i++)
        {
            if (this.CursorInRect(this.CenteredRect((int)this.slotPositions[i].x, (int)this.slotPositions[i].y, this.slotSize, this.slotSize)))
            {
                this.slotMouseOver[i] = true;
            }
            else
            {
                this.slotMouseOver[i] = false;
            }
        }
    }

    public virtual void UnselectSlots()
    {
        for (int i = 0; i < this.slotSelected.Length; i++)
        {
            this.slotSelected[i] = false;
        }
    }

    public virtual void UnselectBottomButtons()
    {
        this.bottomButtonSelected = -1;
    }

    /// <summary>
    /// Actions depend on both the button index and the mode held in bottomButtonText[0]. Each
    /// branch that finishes with the prompt or selection resets selectedSlot to -1, which keeps the
    /// later selectedSlot == 1 test from also firing for the same click.
    /// </summary>
    public virtual void SelectBottomButton()
    {
        if (this.selectedSlot > -1)
        {
            for (int i = 0; i < this.bottomButtonPositions.Length; i++)
            {
                if (this.CursorInRect(this.CenteredRect((int)this.bottomButtonPositions[i].x, (int)this.bottomButtonPositions[i].y, this.bottomButtonSize.x, this.bottomButtonSize.y)))
                {
                    this.PlayNote();
                    if (this.bottomButtonText[0] == "Continue")
                    {
                        switch (i)
                        {
                            case 0:
                                this.bottomButtonSelected = 0;
                                this.LoadGame(this.selectedSlot);
                                break;
                            case 1:
                                // Delete removes slot 0's save, switches to the two-box layout
                                // since Continue is no longer valid, and returns the menu to its
                                // idle state.
                                this.bottomButtonSelected = 0;
                                this.DeleteGame(0);
                                this.SetSlotPositions2();
                                this.UnselectSlots();
                                this.ResetBottomButtons();
                                this.selectedSlot = -1;
                                break;
                        }
                    }
                    else
                    {
                        // Prompt mode: for box 0, Yes starts a new game that skips loading, and No
                        // only closes the prompt.
                        if (this.selectedSlot == 0)
                        {
                            if (i == 0)
                            {
                                GameController.instance.DoNotLoadOnStart();
                                this.NewGame(0);
                            }
                            if (i == 1)
                            {
                                this.bottomButtonSelected = 1;
                                this.UnselectSlots();
                                this.ResetBottomButtons();
                                this.selectedSlot = -1;
                            }
                        }
                        if (this.selectedSlot == 1)
                        {
                            if (i == 0)
                            {
                                this.bottomButtonSelected = 0;
                                this.DeleteGame(0);
                                this.SetSlotPositions2();
                                this.UnselectSlots();
                                this.ResetBottomButtons();
                                this.selectedSlot = -1;
                            }
                            if (i == 1)
                            {
                                this.bottomButtonSelected = 1;
                                this.UnselectSlots();
                                this.ResetBottomButtons();
                                this.selectedSlot = -1;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same hover test as MouseOver, run against the two button rectangles.
    /// </summary>
    public virtual void MouseOverBottomButton()
    {
        for (int i = 0; i < this.bottomButtonPositions.Length; i++)
        {
            if (this.CursorInRect(this.CenteredRect((int)this.bottomButtonPositions[i].x, (int)this.bottomButtonPositions[i].y, this.bottomButtonSize.x, this.bottomButtonSize.y)))
            {
                this.bottomButtonMouseOver[i] = true;
            }
            else
            {
                this.bottomButtonMouseOver[i] = false;
            }
        }
    }

    /// <summary>
    /// Buttons appear only while box 0 is selected over an existing save, which is the state Prompt
    /// sets up.
    /// </summary>
    public virtual void DrawBottomButtons()
    {
        if (this.selectedSlot == 0)
        {
            if (this.SlotHasSave(0))
            {
                for (int i = 0; i < this.bottomButtonPositions.Length; i++)
                {
                    this.DrawBottomBox(i, this.bottomButtonPositions[i], i == this.bottomButtonSelected, this.bottomButtonMouseOver[i]);
                    this.DrawBottomText(i, this.bottomButtonPositions[i], i == this.bottomButtonSelected);
                }
            }
        }
    }

    /// <summary>
    /// GUI.color multiplies drawn textures and stays set for the inner draw. On hover the black
    /// frame stays black but the white fill shows as grey, and a selected button skips the fill and
    /// stays solid black.
    /// </summary>
    public virtual void DrawBottomBox(int index, UnityEngine.Vector2 position, bool selected, bool mouseOver)
    {
        UnityEngine.GUI.color = UnityEngine.Color.white;
        if (mouseOver)
        {
            UnityEngine.GUI.color = UnityEngine.Color.gray;
        }
        UnityEngine.GUI.DrawTexture(this.CenteredRect((int)position.x, (int)position.y, this.bottomButtonSize.x, this.bottomButtonSize.y), this.texBlack);
        UnityEngine.Vector2 innerSize = new UnityEngine.Vector2(this.bottomButtonSize.x - this.borderWidth, this.bottomButtonSize.y - this.borderWidth);
        if (!selected)
        {
            UnityEngine.GUI.DrawTexture(this.CenteredRect((int)position.x, (int)position.y, innerSize.x, innerSize.y), this.texWhite);
        }
    }

    public virtual void DrawBottomText(int index, UnityEngine.Vector2 position, bool selected)
    {
        if (selected)
        {
            UnityEngine.GUI.color = UnityEngine.Color.white;
        }
        else
        {
            UnityEngine.GUI.color = UnityEngine.Color.black;
        }
        this.textStyle.alignment = UnityEngine.TextAnchor.MiddleCenter;
        this.textStyle.fontSize = this.fontSmall;
        UnityEngine.GUI.Label(new UnityEngine.Rect(position.x, position.y, 0f, 0f), this.bottomButtonText[index], this.textStyle);
    }

    /// <summary>
    /// Covers the whole screen in white, then writes the prompt text at the screen centre using
    /// textStyle's current alignment and font size, whatever the last draw call left in place.
    /// </summary>
    public virtual void DrawAreYouSure()
    {
        if (this.aysUp)
        {
            UnityEngine.GUI.color = UnityEngine.Color.white;
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, this.width, this.height), this.texWhite);
            UnityEngine.GUI.color = UnityEngine.Color.black;
            UnityEngine.GUI.Label(new UnityEngine.Rect(this.center, this.middle, 0f, 0f), this.aysText, this.textStyle);
        }
    }

    /// <summary>
    /// Sets fading so Update stops handling input while the fade-out runs.
    /// </summary>
    public virtual void NewGame(int s)
    {
        this.SetSaveSlot(s);
        ((FadeInAndOut)this.fadeObj.GetComponent(typeof(FadeInAndOut))).StartCoroutine_Auto(((FadeInAndOut)this.fadeObj.GetComponent(typeof(FadeInAndOut))).FadeOut());
        this.fading = true;
    }

    public virtual void SetSaveSlot(int s)
    {
        GameController.instance.SetSaveSlot(s);
    }

    /// <summary>
    /// Goes through GameController.instance.SetLoadOnGameStart(0) and then the same fade-out path
    /// as NewGame, using slot 0 in both calls.
    /// </summary>
    public virtual void LoadGame(int s)
    {
        GameController.instance.SetLoadOnGameStart(0);
        this.NewGame(0);
    }

    /// <summary>
    /// A slot counts as saved when the LevelSerializer.SavedGames entry under that slot's name in
    /// GameController.instance.slotNames holds at least one save.
    /// </summary>
    public virtual bool SlotHasSave(int s)
    {
        return LevelSerializer.SavedGames[GameController.instance.slotNames[s]].Count > 0;
    }

    /// <summary>
    /// Changing the bottom labels to Yes/No is what switches SelectBottomButton out of
    /// Continue/Delete mode.
    /// </summary>
    public virtual void Prompt()
    {
        this.aysUp = true;
        this.SetBottomText("Yes", "No");
    }

    /// <summary>
    /// Returns to normal mode by clearing aysUp and restoring the default labels that
    /// SelectBottomButton checks for.
    /// </summary>
    public virtual void ResetBottomButtons()
    {
        this.aysUp = false;
        this.bottomButtonText = new string[]
        {
            "Continue", 

            "Delete"
        };
    }

    /// <summary>
    /// The break means only the first entry found for the slot is deleted.
    /// </summary>
    public virtual void DeleteGame(int s)
    {
        foreach (LevelSerializer.SaveEntry saveEntry in LevelSerializer.SavedGames[GameController.instance.slotNames[s]])
        {
            saveEntry.Delete();
            break;
        }
        this.UnselectSlots();
        this.ResetSlotText(s);
    }

    /// <summary>
    /// Box 2 gets "OUT OF ORDER" rather than "New Game".
    /// </summary>
    public virtual void ResetSlotText(int s)
    {
        this.slotBodyText[s] = "New Game";
        if (s == 2)
        {
            this.slotBodyText[s] = "OUT OF ORDER";
        }
    }

    public virtual bool HasNoSave()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so this reads false until the flag
        // has been stored as 1.
        return UnityEngine.PlayerPrefs.GetInt("Unlocked No Save") == 1;
    }

    public virtual void PlayNote()
    {
        // Random.Range with integer bounds excludes the maximum, so the index runs from 0 to
        // piano.Length - 1; the sound plays through the AudioSource on this object.
        this.audio.PlayOneShot(this.piano[UnityEngine.Random.Range(0, this.piano.Length)]);
    }
}
