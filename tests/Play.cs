using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes from a new start, with a player-prefs file of its own,
// through the example's session: commands in, frames run, what it told back read.
public abstract class Play
{
	protected Session session;

	protected Play()
	{
		// Engine state is reset for every test. xUnit builds a new instance per test.
		Engine.Reset();
		// All tests share one fixed prefs file, which is why parallel runs are disabled.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "unity-game-tests-prefs.json");
		File.Delete(PlayerPrefs.path);
	}

	protected string Start(string level, string saveMenu = "SaveMenu1", string pauseMenu = "MyPauseMenu")
	{
		// Menus are registered before the session is made and the level is loaded.
		Scenes.Register(saveMenu, pauseMenu);
		session = new Session();
		return Run("load " + level, "wait");
	}

	protected string Run(params string[] lines)
	{
		// Lines run in order, and their replies are joined into one string.
		return string.Concat(lines.Select(session.Run));
	}

	// Plays the game level and quick-saves it to the first slot.
	protected void SaveInFirstSlot()
	{
		Start("game");
		Run("wait 60", "key F1");
	}

	protected static bool OnScreen(string text)
	{
		return GUI.labels.Any(l => l.text == text);
	}

	protected static T Get<T>(string name) where T : Component
	{
		// GameObject.Find gives null for an unknown name, so a wrong name fails with a null
		// reference.
		return GameObject.Find(name).GetComponent<T>();
	}
}
