// Small working replacement for UnitySerializer (LevelSerializer, SerializeThis), which is not to be had here.
// A save holds each live object's name, active flag, position and scale, and each component's [SerializeThis]
// fields of simple types; the saves of a player name are kept in PlayerPrefs, newest first.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class SerializeThis : Attribute { }

public static class LevelSerializer
{
	public static string PlayerName = "";
	public static readonly SavedGameIndex SavedGames = new SavedGameIndex();
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

	public class SaveEntry
	{
		public string Player, Name, Data;
		public DateTime When;

		public string CaptionDate { get { return When.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture); } }

		public void Delete()
		{
			var entries = SavedGames[Player];
			entries.RemoveAll(e => e.Name == Name);
			Store(Player, entries);
		}
	}

	public class SavedGameIndex
	{
		public List<SaveEntry> this[string player]
		{
			get
			{
				var stored = PlayerPrefs.GetString("LevelSerializer " + player);
				return stored == "" ? new List<SaveEntry>() : JsonSerializer.Deserialize<List<SaveEntry>>(stored, json);
			}
		}
	}

	class ObjectState
	{
		public string name;
		public bool active;
		public float[] position, scale;
		public Dictionary<string, string> fields = new Dictionary<string, string>();
	}

	static void Store(string player, List<SaveEntry> entries)
	{
		PlayerPrefs.SetString("LevelSerializer " + player, JsonSerializer.Serialize(entries, json));
	}

	static IEnumerable<FieldInfo> SavedFields(Component c)
	{
		return c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
			.Where(f => f.IsDefined(typeof(SerializeThis)) && (f.FieldType.IsPrimitive || f.FieldType == typeof(string)));
	}

	// Saves the scene under the player name; a save of the same name is replaced.
	public static void SaveGame(string name)
	{
		var states = Engine.Objects.Select(o => new ObjectState {
			name = o.name, active = o.active,
			position = new[] { o.transform.position.x, o.transform.position.y, o.transform.position.z },
			scale = new[] { o.transform.localScale.x, o.transform.localScale.y, o.transform.localScale.z },
			fields = o.components.SelectMany(c => SavedFields(c).Select(f => (key: c.GetType().Name + "." + f.Name, value: Convert.ToString(f.GetValue(c), CultureInfo.InvariantCulture))))
				.ToDictionary(kv => kv.key, kv => kv.value)
		}).ToList();
		var entries = SavedGames[PlayerName];
		entries.RemoveAll(e => e.Name == name);
		entries.Insert(0, new SaveEntry { Player = PlayerName, Name = name, When = DateTime.Now, Data = JsonSerializer.Serialize(states, json) });
		Store(PlayerName, entries);
	}

	// Puts the saved state back on the objects of the same names.
	public static void LoadNow(string data)
	{
		foreach (var state in JsonSerializer.Deserialize<List<ObjectState>>(data, json))
		{
			var o = GameObject.Find(state.name);
			if (!o) continue;
			o.active = state.active;
			o.transform.position = new Vector3(state.position[0], state.position[1], state.position[2]);
			o.transform.localScale = new Vector3(state.scale[0], state.scale[1], state.scale[2]);
			foreach (var c in o.components)
				foreach (var f in SavedFields(c))
					if (state.fields.TryGetValue(c.GetType().Name + "." + f.Name, out var value))
						f.SetValue(c, Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
		}
	}
}
