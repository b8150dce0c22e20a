/*
 * Turns each typed line into one input change or one direct call on a scene object, runs engine
 * frames, and answers with what changed. Run parses the words and uses Find, Number and Argument
 * to turn them into objects and values. Report compares a snapshot from State with the one kept
 * from the previous Run, and compares the label text with the last text shown. So each answer
 * holds only what happened since the previous command. Listener is the script that the listen
 * command attaches to an object, and it logs each new_measure it gets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Does Unity's part for a typed session: each command feeds the input or calls into the scene, frames run,
// and what happened is told back.
public class Session
{
	/// <summary>
	/// This is the snapshot from the previous Report. A key counts as changed only if it was
	/// already here, so an object that has just been created is not reported.
	/// </summary>
	Dictionary<string, string> state = State();
	string screen = "";

	public string Run(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line returns nothing and runs no frame.
		if (w.Length == 0) return "";
		// Every command other than wait runs exactly one frame after it takes effect. "wait 0" or
		// a negative count runs none but still reports.
		int frames = 1;
		try
		{
			switch (w[0])
			{
			case "wait": frames = w.Length > 1 ? int.Parse(w[1]) : 1; break;
			// The key, press and click commands set one-frame states. These are seen by Update in
			// the frame below, and Engine.Frame then clears them.
			case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[1])); break;
			case "click": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); Input.mouseButtonDown = true; break;
			case "axis": Input.axes[w[1]] = Number(w[2]); break;
			// A held button stays set until "hold NAME off", because Frame does not clear
			// Input.buttons.
			case "hold": if (w[2] == "on") Input.buttons.Add(w[1]); else Input.buttons.Remove(w[1]); break;
			case "press": Input.buttonsDown.Add(w[1]); break;
			case "motor":
				// The player is found by its tag, not by its name.
				var motor = Find("Player", true).GetComponent<CharacterMotor>();
				motor.movement.velocity = new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
				motor.grounded = w[4] == "grounded";
				break;
			case "move": Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
			// The collider comes from the object tagged with the second word. If that object has
			// none, null is passed, and Engine.Call then prefers an OnTriggerEnter overload that
			// takes no parameter.
			case "enter": Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2], true).GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver); break;
			// Argument turns "true" into a bool, "0.5" into the float 0.5f, and anything else into
			// the string as typed.
			case "send": Find(w[1]).SendMessage(w[2], w.Length > 3 ? Argument(w[3]) : null); break;
			// This only queues the level. Frame loads it at the end of the frame below, so the new
			// scene's scripts wake in the frame after.
			case "load": Application.LoadLevel(w[1]); break;
			case "listen":
				var listener = Find(w[1]);
				if (w.Length > 2 && w[2] == "off") { Messenger.instance.StopListen("new_measure", listener); break; }
				// The check keeps a second listen on the same object from adding a second
				// Listener.
				if (!listener.GetComponent<Listener>()) listener.AddComponent<Listener>();
				Messenger.instance.Listen("new_measure", listener);
				break;
			default: return "unknown command: " + w[0] + "\n";
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			// Parse errors end up here, and no frame is run. These include a bad number
			// (FormatException), an unknown key name or a missing object (ArgumentException), and
			// a missing word (IndexOutOfRangeException).
			return "cannot " + line + ": " + e.Message + "\n";
		}
		for (int i = 0; i < frames; i++) Engine.Frame();
		return Report();
	}

	static GameObject Find(string name, bool byTag = false)
	{
		var o = byTag ? GameObject.FindGameObjectWithTag(name) : GameObject.Find(name);
		// The bool conversion of Object is false for a destroyed object as well as for null, so a
		// destroyed object counts as not found.
		if (!o) throw new ArgumentException("no object " + (byTag ? "tagged " : "") + name);
		return o;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Argument(string s)
	{
		// Bool is tried first, so "True" or "false" becomes a bool. "1" does not parse as a bool
		// and becomes the float 1.
		if (bool.TryParse(s, out var b)) return b;
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : s;
	}

	// What was printed, each object whose state changed, and the labels on screen when they changed.
	string Report()
	{
		var said = new List<string>(Engine.Output);
		// The output is cleared after copying, so each printed line is reported once.
		Engine.Output.Clear();
		var now = State();
		// For example, "move Player 0 0 20" turns "Player position (0, 0, 0)" into a reported
		// "Player position (0, 0, 20)".
		said.AddRange(now.Where(kv => state.TryGetValue(kv.Key, out var was) && was != kv.Value).Select(kv => kv.Key + " " + kv.Value));
		// A level load removes the old scene wholesale. When "level loaded" was printed in this
		// Run, the vanished objects are not listed one by one.
		if (!said.Any(s => s.StartsWith("level loaded")))
			said.AddRange(state.Keys.Where(k => k.EndsWith(" active") && !now.ContainsKey(k)).Select(k => k.Replace(" active", " destroyed")));
		state = now;
		// Frame clears the labels before each OnGUI pass, so these are the labels of the last
		// pass. Y is flipped to count from the bottom: a label at y 550 on the 600-high screen
		// shows at 50.
		var labels = string.Concat(GUI.labels.Select(l => "\n  \"" + l.text.Replace("\n", " / ") + "\" at " + l.position.x.ToString("0", CultureInfo.InvariantCulture) + " " + (Screen.height - l.position.y).ToString("0", CultureInfo.InvariantCulture)));
		// A screen line is added only when the label text differs from the last one. No labels
		// after some labels gives "screen: empty".
		if (labels != screen) said.Add(labels == "" ? "screen: empty" : "screen:" + labels);
		screen = labels;
		return string.Concat(said.Select(s => s + "\n"));
	}

	static Dictionary<string, string> State()
	{
		var s = new Dictionary<string, string>();
		foreach (var o in Engine.Objects)
		{
			// Keys are built from names, so objects with the same name overwrite each other's
			// entries.
			s[o.name + " position"] = o.transform.position.ToString();
			s[o.name + " scale"] = o.transform.localScale.ToString();
			s[o.name + " active"] = o.active.ToString();
			var audio = o.GetComponent<AudioSource>();
			// Volume is rounded to two decimals, so a fade is reported only when the rounded value
			// changes.
			if (audio) s[o.name + " volume"] = audio.volume.ToString("0.##", CultureInfo.InvariantCulture);
			if (audio) s[o.name + " playing"] = audio.isPlaying.ToString();
			var lowpass = o.GetComponent<AudioLowPassFilter>();
			if (lowpass) s[o.name + " cutoff"] = lowpass.cutoffFrequency.ToString("0", CultureInfo.InvariantCulture);
			var collider = o.GetComponent<Collider>();
			if (collider) s[o.name + " trigger"] = collider.isTrigger.ToString();
		}
		return s;
	}
}

// Stands for a game script that listens for each new measure, as the Messenger lets any object do.
public class Listener : MonoBehaviour
{
	/// <summary>
	/// Engine.Call finds this method by the name "new_measure", the function name a Message takes
	/// from its type.
	/// </summary>
	public void new_measure(Message message)
	{
		Debug.Log(gameObject.name + " hears " + message.functionName);
	}
}
