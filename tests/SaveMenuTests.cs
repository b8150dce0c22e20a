/*
 * Drives the save menus through the save-menu scene with clicks and frame waits, sometimes after a
 * quick save made in the game level. The tests check which level loads and when, the slot recorded
 * on GameController.instance, whether the save was restored ("loaded on start"), and what is left
 * in "slot1". SaveMenu1 has three slots. SaveMenu2 to SaveMenu4 show one set of buttons whose
 * layout depends on whether a save exists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Slots are clicked at 150, 400 and 650 across, 300 up (the one-slot menus without a save: 275 and 525);
// the buttons below them at 275 and 525 across, 150 up.
public class SaveMenuTests : Play
{
	[Theory]
	[InlineData("SaveMenu1", 400, 1)]
	[InlineData("SaveMenu2", 275, 0)]
	[InlineData("SaveMenu3", 275, 0)]
	[InlineData("SaveMenu4", 275, 0)]
	[InlineData("SaveMenu2", 350, 0)]
	[InlineData("SaveMenu3", 350, 0)]
	[InlineData("SaveMenu4", 350, 0)]
	public void New_Game_fades_into_the_game_level_with_the_slot_set(string menu, int x, int slot)
	{
		Start("savemenu", menu);
		// No level loads within the first 40 frames after New Game; it loads within the next 20.
		Assert.DoesNotContain("level loaded", Run("click " + x + " 300", "wait 40"));
		Assert.Contains("level loaded: game", Run("wait 20"));
		// For SaveMenu1, the second slot (x 400) gives slot 1. On the one-slot menus, both 275 and
		// 350 hit New Game and give slot 0.
		Assert.Equal(slot, GameController.instance.saveSlot);
		Assert.Equal(-1, GameController.instance.LoadOnStart());
	}

	[Fact]
	public void Continue_puts_the_saved_game_back_when_the_level_starts()
	{
		Start("game");
		// The monolith is moved to y -3 and the volume is entered before the quick save, so
		// restoring both proves the save was loaded.
		Run("move MonolithScript 10 -3 0", "enter KitVolumePoints BouncyMagic", "wait 60", "key F1", "load savemenu", "wait");
		// The slot label is the save's CaptionDate with a line break inserted after its tenth
		// character.
		Assert.True(OnScreen(LevelSerializer.SavedGames["slot1"][0].CaptionDate.Insert(10, "\n")));
		Assert.Contains("loaded on start", Run("click 150 300", "click 275 150", "wait 60"));
		Assert.Equal(-3, Get<Transform>("MonolithScript").position.y);
		Assert.True(GameObject.Find("KitVolumePoint").active);
	}

	[Theory]
	[InlineData("SaveMenu2")]
	[InlineData("SaveMenu3")]
	[InlineData("SaveMenu4")]
	public void Continue_on_the_one_slot_menus_loads_the_save(string menu)
	{
		SaveInFirstSlot();
		Start("savemenu", menu);
		Assert.Contains("loaded on start", Run("click 400 300", "wait 60"));
		Assert.Equal(0, GameController.instance.saveSlot);
	}

	[Fact]
	public void Delete_asks_first_and_on_yes_empties_the_slot()
	{
		SaveInFirstSlot();
		Start("savemenu");
		Run("click 150 300");
		Assert.True(OnScreen("Continue") && OnScreen("Delete"));
		Run("click 525 150");
		Assert.True(OnScreen("Are you sure?") && OnScreen("Yes") && OnScreen("No"));
		Run("click 525 150");
		Assert.False(OnScreen("Are you sure?"));
		Assert.Single(LevelSerializer.SavedGames["slot1"]);
		// Selecting the slot, choosing Delete and then Yes (275 150) removes the save; choosing No
		// earlier left it in place.
		Run("click 150 300", "click 525 150", "click 275 150");
		Assert.Empty(LevelSerializer.SavedGames["slot1"]);
		// After the delete, the first two slots both show New Game.
		Assert.Equal(2, GUI.labels.Count(l => l.text == "New Game"));
	}

	[Fact]
	public void The_third_slot_is_out_of_order_until_no_save_mode_is_unlocked()
	{
		Start("savemenu");
		Assert.True(OnScreen("OUT OF ORDER"));
		Assert.DoesNotContain("level loaded", Run("click 650 300", "wait 60"));
		// Clicking the locked slot shows one of these misspelt labels.
		Assert.Contains(GUI.labels, l => new[] { "OUtof ORdER", "ouf OFO RDER", "OUT Of OrdeR", "out of ORRrder", "OTU OF ODRER", "OUt of fORDER" }.Contains(l.text));
		PlayerPrefs.SetString("Unlocked No Save", "1");
		Start("savemenu");
		Assert.True(OnScreen("No-Save Mode"));
	}

	[Theory]
	[InlineData("SaveMenu2", 1)]
	[InlineData("SaveMenu3", 1)]
	[InlineData("SaveMenu4", 0)]
	public void New_Game_over_a_save_asks_first_and_starts_without_loading_it(string menu, int savesLeft)
	{
		SaveInFirstSlot();
		Start("savemenu", menu);
		// With a save present, the one-slot menus put New Game at 150, and it asks for
		// confirmation before loading anything.
		Assert.DoesNotContain("level loaded", Run("click 150 300", "wait 60"));
		Assert.True(OnScreen("Yes") && OnScreen("No"));
		Run("click 525 150");
		Assert.False(OnScreen("Yes"));
		var said = Run("click 150 300", "click 275 150", "wait 60");
		Assert.Contains("level loaded: game", said);
		Assert.DoesNotContain("loaded on start", said);
		// Only SaveMenu4 removes the existing save when a new game starts over it.
		Assert.Equal(savesLeft, LevelSerializer.SavedGames["slot1"].Count);
	}

	[Fact]
	public void A_command_for_the_player_on_the_save_menu_is_refused_and_the_session_goes_on()
	{
		Start("savemenu");
		// The refused command is reported in the output, and the next click still works in the
		// same session.
		Assert.Contains("cannot motor 0 0 0 grounded: no object tagged Player", Run("motor 0 0 0 grounded"));
		Assert.Contains("level loaded: game", Run("click 400 300", "wait 60"));
	}

	[Fact]
	public void Quit_on_the_one_slot_menus_quits()
	{
		Start("savemenu", "SaveMenu3");
		Run("click 525 300");
		Assert.True(Engine.quit);
	}
}
