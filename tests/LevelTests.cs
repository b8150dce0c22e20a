/*
 * Drives the game level through typed commands and checks the printed lines and the component
 * values they produce. Each frame is 0.02 s of game time, so "wait 50" is one second. Several
 * tests check a fade by its end value with Assert.Equal, so a fade must land exactly on its target
 * and not merely approach it.
 */
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void A_new_measure_reaches_each_listener()
	{
		Start("game");
		Assert.Contains("Player hears new_measure", Run("listen Player", "wait 10"));
	}

	[Fact]
	public void The_messenger_drops_a_destroyed_listener_and_one_that_stopped()
	{
		Start("game");
		Run("listen Player", "listen VolumePointEnd");
		Messenger.instance.StopListen("new_measure", GameObject.Find("Player"));
		// 110 frames (2.2 s) lets the fade finish and the object be destroyed. After that, neither
		// the stopped listener nor the destroyed one may hear anything.
		Run("send VolumePointEnd FadeOut", "wait 110");
		Assert.DoesNotContain("hears", Run("wait 10"));
		// The messenger's list for new_measure must be emptied, not just skipped when it sends.
		Assert.Empty((ArrayList)Messenger.instance.listeners["new_measure"]);
	}

	[Fact]
	public void Music_flips_the_chord_each_half_hihat_and_sends_sixteen_measures_a_hihat()
	{
		Start("game");
		Run("listen Player");
		int chord = MusicControl.instance.GetCurrentChord(), flips = 0;
		string said = "";
		for (int i = 0; i < 100; i++)
		{
			said += Run("wait");
			if (MusicControl.instance.GetCurrentChord() != chord) flips++;
			chord = MusicControl.instance.GetCurrentChord();
		}
		// 100 frames are 2 s. Two chord flips and 16 measures in that time mean one measure every
		// 0.125 s.
		Assert.Equal(2, flips);
		Assert.Equal(16, Regex.Matches(said, "hears new_measure").Count);
	}

	[Fact]
	public void The_piano_plays_the_note_of_the_chords_scale_at_that_height_not_again_while_it_sounds()
	{
		Start("game");
		// The scale follows the chord: D for chord 0, E otherwise.
		string scale = MusicControl.instance.GetCurrentChord() == 0 ? "D" : "E", other = scale == "D" ? "E" : "D";
		// Height 0.5 plays note 5 and height 1 plays note 10.
		Assert.Contains("PianoScale plays " + scale + "5 once", Run("send PianoScale PlayNote 0.5"));
		Assert.DoesNotContain("PianoScale plays", Run("send PianoScale PlayNote 0.5"));
		Assert.Contains("PianoScale plays " + scale + "10 once", Run("send PianoScale PlayNote 1"));
		// After 50 frames (1 s) the chord has flipped, so the same height plays from the other
		// scale.
		Assert.Contains("PianoScale plays " + other + "5 once", Run("wait 50", "send PianoScale PlayNote 0.5"));
	}

	[Fact]
	public void Footsteps_fade_in_on_the_ground_out_in_the_air_and_for_good_past_the_end()
	{
		Start("game");
		var steps = Get<AudioSource>("Footsteps");
		Run("axis Vertical 1", "wait 60");
		// 60 frames (1.2 s) of walking must bring the volume to exactly 1.
		Assert.Equal(1, steps.volume);
		Run("motor 0 0 0 air", "wait 60");
		Assert.Equal(0, steps.volume);
		Run("motor 0 0 0 grounded", "hold RUN on", "wait 60");
		Assert.Equal(1, steps.volume);
		// An x of -230 is past the end. After 300 frames (6 s) the volume must be 0, and moving
		// back must not raise it again.
		Run("move Player -230 0 0", "wait 300");
		Assert.Equal(0, steps.volume);
		Run("move Player 0 0 0", "wait 60");
		Assert.Equal(0, steps.volume);
	}

	[Fact]
	public void Footsteps_go_silent_past_the_end_while_they_fade_in()
	{
		Start("game");
		// Only 5 frames into the fade-in, passing the end must still silence the steps.
		Run("axis Vertical 1", "wait 5", "move Player -230 0 0", "wait 300");
		Assert.Equal(0, Get<AudioSource>("Footsteps").volume);
	}

	[Fact]
	public void Falling_grows_louder_and_plays_on_landing()
	{
		Start("game");
		Assert.DoesNotContain("Falling plays", Run("motor 0 -5 0 air", "wait 20"));
		// The fall sound waits for the landing, at a volume between 0.01 and 0.25 after 20 frames
		// of falling at -5.
		Assert.Contains("Falling plays fall", Run("motor 0 0 0 grounded"));
		Assert.InRange(Get<AudioSource>("Falling").volume, 0.01f, 0.25f);
	}

	[Fact]
	public void Feet_and_head_play_a_hit_once_a_motion_and_stay_in_place()
	{
		Start("game");
		// Standing still on the ground, an entry is not a hit.
		Assert.DoesNotContain("Feet plays", Run("enter Feet BouncyMagic"));
		Run("motor 0 -5 0 air");
		// Only BouncyMagic's collider makes a sound, not the player's.
		Assert.DoesNotContain("Feet plays", Run("enter Feet Player"));
		Assert.Contains("Feet plays hit once", Run("enter Feet BouncyMagic"));
		Assert.DoesNotContain("Feet plays", Run("enter Feet BouncyMagic"));
		// A second entry in the same fall is silent. Landing and falling again rearms the hit.
		Assert.Contains("Feet plays hit once", Run("motor 0 0 0 grounded", "motor 0 -5 0 air", "enter Feet BouncyMagic"));
		Assert.Contains("Head plays bump once", Run("motor 0 3 0 air", "enter Head BouncyMagic"));
		// The head plays a bump for an upward speed of 3 but not for 0.5.
		Assert.DoesNotContain("Head plays", Run("motor 0 0.5 0 air", "enter Head BouncyMagic"));
		Run("move Feet 5 5 5");
		// The Feet object must be back at (0, -1, 0) one frame after being moved away.
		Assert.Equal("(0, -1, 0)", Get<Transform>("Feet").position.ToString());
	}

	[Fact]
	public void Jump_plays_only_from_the_ground()
	{
		Start("game");
		Assert.Contains("Player plays jump", Run("press Jump"));
		// Jumping while not grounded plays nothing.
		Assert.DoesNotContain("Player plays jump", Run("motor 0 3 0 air", "press Jump"));
	}

	[Fact]
	public void The_kit_activates_its_volume_points_when_BouncyMagic_enters()
	{
		Start("game");
		var point = GameObject.Find("KitVolumePoint");
		Assert.False(point.active);
		Run("enter KitVolumePoints Player");
		// The player entering does not activate the point; only BouncyMagic does.
		Assert.False(point.active);
		Run("enter KitVolumePoints BouncyMagic");
		Assert.True(point.active);
	}

	[Fact]
	public void A_volume_point_fades_each_part_to_its_volume_when_BouncyMagic_enters()
	{
		Start("game");
		AudioSource part1 = Get<AudioSource>("Part1"), part2 = Get<AudioSource>("Part2");
		Run("enter VolumePoint Player");
		Assert.Equal(1, part1.volume);
		Run("enter VolumePoint BouncyMagic");
		Assert.Equal(0.2f, part2.volume);
		// Part2 is set to 0.2 at once, while Part1 is still on its way from 1. After 50 frames it
		// must rest at exactly 0.5.
		Assert.InRange(part1.volume, 0.51f, 0.99f);
		Run("wait 50");
		Assert.Equal(0.5f, part1.volume);
	}

	[Fact]
	public void The_end_music_starts_once_outlives_a_level_load_and_fades_away()
	{
		Start("game");
		Assert.Contains("VolumePointEnd plays end", Run("enter VolumePointEnd BouncyMagic"));
		Assert.DoesNotContain("VolumePointEnd plays", Run("enter VolumePointEnd BouncyMagic"));
		Run("load savemenu", "wait");
		// VolumePointEnd must still exist after a level load, which spares only objects kept by
		// DontDestroyOnLoad.
		Assert.True(GameObject.Find("VolumePointEnd"));
		// The session reports the object as destroyed once its fade of up to 110 frames ends.
		Assert.Contains("VolumePointEnd destroyed", Run("send VolumePointEnd FadeOut", "wait 110"));
	}

	[Fact]
	public void A_lowpass_point_muffles_and_rings_by_the_players_side()
	{
		Start("game");
		Assert.Contains("Ringing plays ringing", Run("enter LowpassPoint Player", "wait 50"));
		Assert.Equal(600, Get<AudioLowPassFilter>("Part1").cutoffFrequency);
		Assert.Equal(600, Get<AudioLowPassFilter>("Part2").cutoffFrequency);
		// Entering at z 20 counts as the other side and undoes the muffling: the ringing stops and
		// the cutoff returns to 22000.
		Assert.Contains("Ringing stops ringing", Run("move Player 0 0 20", "enter LowpassPoint Player", "wait 50"));
		Assert.Equal(22000, Get<AudioLowPassFilter>("Part1").cutoffFrequency);
	}

	[Fact]
	public void Noise_fades_out_far_from_the_player_and_back_in_near()
	{
		Start("game");
		var noise = Get<AudioSource>("Noise");
		// At z 100 the noise must, within 450 frames (9 s), fade to 0 and stop.
		Run("move Player 0 0 100", "wait 450");
		Assert.False(noise.isPlaying);
		Assert.Equal(0, noise.volume);
		Run("move Player 0 0 30", "wait 250");
		Assert.True(noise.isPlaying);
		Assert.Equal(1, noise.volume);
		// While the noise is already playing, it must not be started again.
		Assert.DoesNotContain("Noise plays", Run("wait 250"));
	}
}
