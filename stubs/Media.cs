// Stand-in for the Unity 4 engine (UnityEngine): sound, GUI, input, screen, player prefs and the value types.
// No sound is heard and nothing is rendered: plays and stops are printed to Engine.Output, and each frame's
// GUI labels are kept in GUI.labels for the host to show. Input is fed by the host through the public sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; Engine.Output.Add(gameObject.name + " plays " + clip.name); }

		public void Stop() { isPlaying = false; Engine.Output.Add(gameObject.name + " stops " + clip.name); }

		/// <summary>
		/// The volumeScale argument is ignored in this stub, while Unity scales the clip's loudness
		/// by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1.0f) { Engine.Output.Add(gameObject.name + " plays " + clip.name + " once"); }
	}

	public class AudioLowPassFilter : Component
	{
		public float cutoffFrequency = 5000.0f;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public enum TextureWrapMode { Repeat }

	public class Texture2D : Object
	{
		readonly Color[] pixels;
		readonly int width;
		public TextureWrapMode wrapMode;

		public Texture2D(int width, int height) { this.width = width; pixels = new Color[width * height]; }

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

		/// <summary>
		/// This does nothing in this stub, while Unity uploads the set pixels to the graphics card
		/// here.
		/// </summary>
		public void Apply() { }
	}

	public enum TextAnchor { LowerCenter, MiddleCenter }

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		public static readonly List<(Rect position, string text)> labels = new List<(Rect, string)>();

		public static void DrawTexture(Rect position, Texture2D image) { }

		public static void Label(Rect position, string text, GUIStyle style) { labels.Add((position, text)); }
	}

	// OnGUI runs once for each of these events in a frame.
	public enum EventType { Layout, Repaint }

	public class Event
	{
		public static readonly Event current = new Event();
		public EventType type;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
		public static bool showCursor = true;
		public static bool lockCursor;
	}

	public enum KeyCode { Escape, F1, F7 }

	// "Down" states last one frame: Engine.Frame clears them at its end.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButtonDown;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly HashSet<string> buttonsDown = new HashSet<string>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }

		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }

		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
	}

	// Kept in a JSON file, so that what is set outlives the run.
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.json";
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static Dictionary<string, string> Read()
		{
			return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		public static int GetInt(string key) { return int.TryParse(GetString(key), out var v) ? v : 0; }

		public static string GetString(string key) { return Read().TryGetValue(key, out var v) ? v : ""; }

		public static void SetString(string key, string value)
		{
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllText(path, JsonSerializer.Serialize(prefs, json));
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

#pragma warning disable 660, 661
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		/// <summary>
		/// This stub compares exactly, while Unity's == treats vectors within a tiny distance of
		/// each other as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		/// <summary>
		/// This stub drops trailing zeros and gives "(0, -1, 0)". Unity 4 writes one decimal for
		/// each part, giving "(0.0, -1.0, 0.0)".
		/// </summary>
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
	}
#pragma warning restore 660, 661

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color grey { get { return gray; } }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// This stub never returns max, unlike Unity's float Range, which includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
