// Stand-in for the Unity 4 engine (UnityEngine): the object model, the script lifecycle and the frame loop.
// Unity cannot run here; this holds only the members that the scripts, the game's own classes and the example
// use. The host (the example, the tests) builds scenes in code, feeds input and advances frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object o) { Engine.destroyQueue.Add(o); }

		public static void DontDestroyOnLoad(Object o) { (o is Component c ? c.gameObject : (GameObject)o).keep = true; }
	}
#pragma warning restore 660, 661

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public readonly Transform transform;
		internal bool keep;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Adds what [RequireComponent] asks for first, then fills what Unity's serializer would: a null public
		// field of a [Serializable] class gets a new instance, a null array an empty one.
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.requiredComponent) == null) AddComponent(r.requiredComponent);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(c) != null || f.IsDefined(typeof(NonSerializedAttribute))) continue;
				if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !f.FieldType.IsSubclassOf(typeof(Object)) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		// Calls the method of that name on every script of an active object; a coroutine is started.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!active) return;
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Inactive objects count too, and an undefined tag gives null. Unity finds only active
		/// ones and throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag); }

		/// <summary>
		/// Inactive objects are found too, unlike Unity, which returns only active ones.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Objects have no parents here, so the local position is the position.
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, body = routine }); }

		public void StartCoroutine_Auto(IEnumerator routine) { StartCoroutine(routine); }

		public void StartCoroutine(string methodName, object value) { Engine.Call(this, methodName, value); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type requiredComponent;
		public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	public static class Time
	{
		/// <summary>
		/// Fixed, unlike Unity, where it varies by frame. Every frame adds 0.02 s, so 50 frames
		/// make one second.
		/// </summary>
		public static readonly float deltaTime = 0.02f;
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output.Add(message.ToString()); }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static void Quit() { Engine.quit = true; Engine.Output.Add("application quit"); }

		internal static void Load(string name)
		{
			foreach (var o in Engine.objects.Where(o => !o.keep)) Object.Destroy(o);
			Engine.DestroyQueued();
			if (!Engine.Scenes.ContainsKey(name)) { Debug.Log("Level '" + name + "' couldn't be loaded"); return; }
			Engine.Output.Add("level loaded: " + name);
			Engine.Scenes[name]();
		}
	}

	// The host's side of the engine: scene builders, the frame loop, and what the player printed.
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<string> Output = new List<string>();
		public static IEnumerable<GameObject> Objects { get { return objects; } }
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static string levelToLoad;
		static int frame;
		static bool inFrame;

		internal class Invoke { public MonoBehaviour owner; public string method; public float due, rate; }

		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float time; }

		// Advances one frame: Awake on new scripts, then Start, Update, due invokes, due coroutines, OnGUI for the layout and the repaint event;
		// destroys and a level load happen at its end.
		public static void Frame()
		{
			inFrame = true;
			var live = Scripts();
			// Awake waits for the next frame, unlike Unity, which calls it within AddComponent on
			// an active object.
			foreach (var b in live.Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
			foreach (var b in live.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
			foreach (var b in Scripts().Where(b => b.started)) Call(b, "Update");
			invokes.RemoveAll(i => !i.owner);
			foreach (var i in invokes.Where(i => Time.time >= i.due).ToList()) { i.due += i.rate; Call(i.owner, i.method); }
			foreach (var r in routines.Where(r => frame >= r.frame && Time.time >= r.time).ToList()) { routines.Remove(r); Step(r); }
			foreach (var type in new[] { EventType.Layout, EventType.Repaint })
			{
				Event.current.type = type;
				GUI.labels.Clear();
				foreach (var b in Scripts().Where(b => b.started)) Call(b, "OnGUI");
			}
			Input.keysDown.Clear();
			Input.buttonsDown.Clear();
			Input.mouseButtonDown = false;
			DestroyQueued();
			if (levelToLoad != null) { var name = levelToLoad; levelToLoad = null; Application.Load(name); }
			frame++;
			Time.time += Time.deltaTime;
			inFrame = false;
		}

		// Ends the running game: every object goes, and the clock, the input and the output start anew.
		public static void Reset()
		{
			foreach (var o in objects) Object.Destroy(o);
			DestroyQueued();
			routines.Clear();
			Output.Clear();
			GUI.labels.Clear();
			Input.axes.Clear();
			Input.buttons.Clear();
			levelToLoad = null;
			quit = false;
			frame = 0;
			Time.time = 0;
		}

		// The scripts of the active objects.
		static List<MonoBehaviour> Scripts()
		{
			return objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void DestroyQueued()
		{
			foreach (var o in destroyQueue.ToList())
			{
				o.destroyed = true;
				if (o is GameObject go) { objects.Remove(go); go.components.ForEach(c => c.destroyed = true); }
				else if (o is Component c) c.gameObject.components.Remove(c);
			}
			destroyQueue.Clear();
		}

		// Runs a coroutine to its next yield, then waits for the next frame or for the seconds it names;
		// one that the host started between frames goes on in the coming frame.
		internal static void Step(Routine r)
		{
			if (!r.owner || !r.body.MoveNext()) return;
			r.frame = inFrame ? frame + 1 : frame;
			r.time = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add(r);
		}

		// Calls a script's method by name, public or private, with the value where it takes one;
		// a method that returns IEnumerator is started as a coroutine. Says whether there was one.
		internal static bool Call(MonoBehaviour b, string name, object value = null)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var found))
				methods[key] = found = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
			var method = found.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? found.FirstOrDefault();
			if (method == null) return false;
			var result = method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			if (result is IEnumerator routine) b.StartCoroutine(routine);
			return true;
		}
	}
}
