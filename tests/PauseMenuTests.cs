/*
 * Opens the game level with each pause-menu variant and drives it with key presses, frame waits
 * and screen clicks. It then checks the labels drawn, the number of saves in "slot1", and
 * Engine.quit. The no-save test starts from the save menu instead, entering the game through its
 * third slot.
 */
using UnityEngine;
using Xunit;

// Slots are clicked at 150, 400 and 650 across, 300 up; the buttons below them at 275 and 525 across, 150 up.
public class PauseMenuTests : Play
{
	[Theory]
	[InlineData("MyPauseMenu")]
	[InlineData("MyPauseMenu1")]
	[InlineData("MyPauseMenu2")]
	public void Escape_after_a_second_opens_the_menu_that_saves_resumes_and_closes(string menu)
	{
		Start("game", "SaveMenu1", menu);
		Run("key Escape");
		Assert.False(OnScreen("Resume"));
		// The first Escape, sent straight after loading, is ignored; after 60 frames Escape opens
		// the menu.
		Run("wait 60", "key Escape");
		Assert.True(OnScreen("Resume"));
		Run("click 150 300");
		Assert.True(OnScreen("Game saved"));
		Assert.Single(LevelSerializer.SavedGames["slot1"]);
		Run("click 400 300");
		Assert.False(OnScreen("Resume"));
		// The first Escape reopens the menu and the second closes it again.
		Run("key Escape", "key Escape");
		Assert.False(OnScreen("Resume"));
	}

	[Theory]
	[InlineData("MyPauseMenu", "F1")]
	[InlineData("MyPauseMenu1", "F7")]
	[InlineData("MyPauseMenu2", "F7")]
	public void A_quick_save_key_saves_and_says_so_for_five_seconds_leaving_an_open_menu_clickable(string menu, string key)
	{
		Start("game", "SaveMenu1", menu);
		Run("wait 60", "key " + key);
		Assert.True(OnScreen("Game saved"));
		Assert.Single(LevelSerializer.SavedGames["slot1"]);
		// The message is still shown after 200 frames and gone after 260, so it lasts somewhere
		// between the two.
		Run("wait 200");
		Assert.True(OnScreen("Game saved"));
		Run("wait 60");
		Assert.False(OnScreen("Game saved"));
		// A quick save made while the menu is open must leave the cursor shown and unlocked, so
		// the menu can still be clicked.
		Run("key Escape", "key " + key);
		Assert.True(Screen.showCursor && !Screen.lockCursor);
	}

	[Fact]
	public void Quit_asks_first_and_on_yes_saves_and_quits()
	{
		Start("game");
		Run("wait 60", "key Escape", "click 650 300");
		Assert.True(OnScreen("Are you sure?") && OnScreen("Yes") && OnScreen("No"));
		// 525 150 is No here, and 275 150 below is Yes.
		Run("click 525 150");
		Assert.False(OnScreen("Yes") || OnScreen("Are you sure?"));
		Run("click 650 300", "click 275 150", "wait");
		Assert.True(Engine.quit);
		Assert.Single(LevelSerializer.SavedGames["slot1"]);
	}

	[Theory]
	[InlineData("MyPauseMenu1", false)]
	[InlineData("MyPauseMenu2", true)]
	public void Main_Menu_saves_and_returns_to_the_save_menu(string menu, bool waitsAFrame)
	{
		Start("game", "SaveMenu1", menu);
		Run("wait 60", "key Escape", "click 650 300");
		Assert.True(OnScreen("Main Menu") && OnScreen("Quit Game"));
		var click = Run("click 275 150");
		// MyPauseMenu1 loads the save menu during the click itself, while MyPauseMenu2 loads it
		// one frame later.
		Assert.Equal(!waitsAFrame, click.Contains("level loaded: savemenu"));
		// The click output is joined with one more frame, so both variants pass this check.
		Assert.Contains("level loaded: savemenu", click + Run("wait"));
		Assert.Single(LevelSerializer.SavedGames["slot1"]);
	}

	[Theory]
	[InlineData("MyPauseMenu1")]
	[InlineData("MyPauseMenu2")]
	public void Quit_Game_saves_and_quits(string menu)
	{
		Start("game", "SaveMenu1", menu);
		Run("wait 60", "key Escape", "click 650 300", "click 525 150", "wait");
		Assert.True(Engine.quit);
		Assert.Single(LevelSerializer.SavedGames["slot1"]);
	}

	[Theory]
	[InlineData("MyPauseMenu", "F1")]
	[InlineData("MyPauseMenu1", "F7")]
	[InlineData("MyPauseMenu2", "F7")]
	public void In_no_save_mode_nothing_is_saved_and_the_menu_says_so(string menu, string key)
	{
		PlayerPrefs.SetString("Unlocked No Save", "1");
		Start("savemenu", "SaveMenu1", menu);
		// The third slot of SaveMenu1 is No-Save Mode once unlocked. The two 60-frame waits cover
		// the level load and the delay before Escape works.
		Run("click 650 300", "wait 60", "wait 60", "key Escape");
		Assert.True(OnScreen("Don't Save"));
		Run("click 150 300");
		Assert.True(OnScreen("Game not saved"));
		Run("click 650 300", "click 275 150", "wait", key);
		Assert.Empty(LevelSerializer.SavedGames["slot1"]);
	}
}
