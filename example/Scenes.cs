/*
 * Builds each scene in code as objects, components and inspector values. Register resolves both
 * menu script types by name in the Game assembly and stores a builder per scene key, not a built
 * scene. Sound, Point and Clip are the helpers the builders share; menu scripts are known only as
 * types, so Set fills their fields by reflection.
 */
using System;
using System.Linq;
using UnityEngine;

// The two scenes, built in code as a level designer sets them up in the editor: objects, their components and
// the inspector values. Every sound is a blank placeholder clip.
public static class Scenes
{
	public static void Register(string saveMenu, string pauseMenu)
	{
		// The throwOnError argument is true, so a name not found in the Game assembly throws here
		// at start-up rather than when a scene is built.
		var saveMenuType = Type.GetType(saveMenu + ", Game", true);
		var pauseMenuType = Type.GetType(pauseMenu + ", Game", true);
		Engine.Scenes["savemenu"] = () => SaveMenu(saveMenuType);
		Engine.Scenes["game"] = () => Game(pauseMenuType);
	}

	static void SaveMenu(Type menuType)
	{
		Controller();
		var fade = new GameObject("Fade").AddComponent<FadeInAndOut>();
		fade.level = "game";
		var menu = Sound("SaveMenu", null).gameObject.AddComponent(menuType);
		Set(menu, "fadeObj", fade.gameObject);
		Set(menu, "piano", Clips("piano", 3));
	}

	static void Game(Type pauseMenuType)
	{
		new GameObject("Messenger").AddComponent<Messenger>();
		Controller();
		// Both parts are shared with MusicControl, the two volume points and the lowpass point,
		// and per-part arrays on those points follow this order: index 0 is Part1, index 1 is
		// Part2.
		var parts = new[] { Sound("Part1", "bass").gameObject, Sound("Part2", "lead").gameObject };
		foreach (var part in parts) part.AddComponent<AudioControl>();
		var ringing = Sound("Ringing", "ringing").gameObject;
		ringing.AddComponent<AudioRinging>();
		var music = new GameObject("MusicControl").AddComponent<MusicControl>();
		music.hihat = Clip("hihat", 2);
		music.clips = parts;
		music.ringingObject = ringing;
		var piano = new GameObject("PianoScale").AddComponent<PianoScale>();
		piano.hihat = music.hihat;
		piano.dscale = Clips("D", 11);
		piano.escale = Clips("E", 11);

		var player = Sound("Player", "jump").gameObject;
		player.tag = "Player";
		player.AddComponent<Collider>();
		player.AddComponent<CharacterMotor>();
		player.AddComponent<Jumping>();
		Sound("Feet", "hit", 0, -1, 0).gameObject.AddComponent<Feet>();
		Sound("Head", "bump", 0, 1, 0).gameObject.AddComponent<Head>();
		var footsteps = Sound("Footsteps", "steps").gameObject.AddComponent<Footsteps>();
		footsteps.triggerMin = 1;
		footsteps.triggerMax = 6;
		var falling = Sound("Falling", "fall");
		falling.gameObject.AddComponent<Falling>().fall = falling.clip;
		var bouncy = new GameObject("BouncyMagic");
		bouncy.tag = "BouncyMagic";
		bouncy.AddComponent<Collider>();

		var volumePoint = Point<VolumePoint>("VolumePoint", 0, 0, 5);
		volumePoint.clips = parts;
		// Values pair with parts by index: Part1 gets volume 0.5 and fade length 1, Part2 gets
		// volume 0.2 and fade length 0.
		volumePoint.volume = new[] { 0.5f, 0.2f };
		volumePoint.fadeLength = new[] { 1.0f, 0 };
		var kitPoint = Point<VolumePoint>("KitVolumePoint", 0, 0, 25);
		kitPoint.clips = parts;
		kitPoint.volume = new[] { 1.0f, 1.0f };
		kitPoint.fadeLength = new[] { 2.0f, 2.0f };
		Point<KitVolumePoints>("KitVolumePoints", 0, 0, 20).vps = new[] { kitPoint.gameObject };
		Point<LowpassPoint>("LowpassPoint", 0, 0, 10).clips = parts;
		var end = Sound("VolumePointEnd", "end", 0, 0, 40).gameObject;
		end.AddComponent<Renderer>();
		end.AddComponent<Collider>();
		end.AddComponent<VolumePointEnd>();
		Sound("Noise", "noise", 0, 0, 30).gameObject.AddComponent<Noise>();

		Point<MonolithScript>("MonolithScript", 10, 0, 0);
		Point<MonolithScriptCeiling>("MonolithScriptCeiling", 12, 0, 0);
		Point<MonolithScriptMuseum>("MonolithScriptMuseum", 14, -2.776432f, 0);
		Point<MonolithXScriptLeftWall>("MonolithXScriptLeftWall", 0, 0, -10);
		Point<MonolithXScriptRightWall>("MonolithXScriptRightWall", 0, 0, -12);
		Point<MonolithZScriptNorthWall>("MonolithZScriptNorthWall", -10, 0, 0);
		Point<MonolithZScriptSouthWall>("MonolithZScriptSouthWall", -12, 0, 0);
		Point<MonolithScale>("MonolithScale", 16, 0, 0);

		var pauseMenu = Sound("PauseMenu", null).gameObject.AddComponent(pauseMenuType);
		Set(pauseMenu, "pianoD", Clips("pianoD", 3));
		Set(pauseMenu, "pianoE", Clips("pianoE", 3));
	}

	static void Controller()
	{
		var controller = new GameObject("GameController").AddComponent<GameController>();
		controller.slotNames = new[] { "slot1", "slot2", "slot3" };
	}

	/// <summary>
	/// Places a new object with an audio source at world position (x, y, z); a null clip name
	/// leaves the source without a clip, as for both menus.
	/// </summary>
	static AudioSource Sound(string name, string clip, float x = 0, float y = 0, float z = 0)
	{
		var audio = new GameObject(name).AddComponent<AudioSource>();
		audio.transform.position = new Vector3(x, y, z);
		audio.clip = clip == null ? null : Clip(clip);
		return audio;
	}

	// An object with a mesh and a collider in the level, such as a trigger point or a monolith.
	static T Point<T>(string name, float x, float y, float z) where T : Component
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		// The renderer and collider go on first, so they are already on the object when the script
		// T is added.
		o.AddComponent<Renderer>();
		o.AddComponent<Collider>();
		return o.AddComponent<T>();
	}

	static AudioClip Clip(string name, float seconds = 1)
	{
		// The sample count is seconds times 44100, played at 44100 per second in one channel, so
		// Clip("hihat", 2) holds 88200 samples and the default is one second of silence.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false);
	}

	static AudioClip[] Clips(string name, int count)
	{
		// Suffixes each clip name with its index, so Clips("piano", 3) gives piano0, piano1 and
		// piano2, each one second long.
		return Enumerable.Range(0, count).Select(i => Clip(name + i)).ToArray();
	}

	static void Set(Component script, string field, object value)
	{
		// Looks up a public instance field on the script's runtime type, so the name must match a
		// field of the chosen menu type.
		script.GetType().GetField(field).SetValue(script, value);
	}
}
