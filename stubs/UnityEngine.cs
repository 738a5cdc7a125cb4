// Stand-in for the Unity engine (UnityEngine), not the engine: only the members that the scripts in
// src/ call, plus the host's part, the Player class, through which a host registers scenes, presses
// keys, clicks and runs frames of the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		/// <summary>
		/// Joins the loaded scene.
		/// </summary>
		public GameObject()
		{
			name = "New Game Object";
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool value)
		{
			active = value;
		}

		public bool CompareTag(string value)
		{
			return tag == value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds first what RequireComponent names, then calls Awake at once.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponents(required.type).Length == 0) AddComponent(required.type);
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			Player.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component[] GetComponents(Type type)
		{
			return components.Where(type.IsInstanceOfType).ToArray();
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, new object[0], SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, new[] { value }, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Send(methodName, new object[0], options);
		}

		void Send(string methodName, object[] args, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				received |= Player.Call(component, methodName, args);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, options);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs to the first yield at once, then resumes each frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Player.Coroutine coroutine = new Player.Coroutine { owner = this, steps = routine };
			if (coroutine.Next()) Player.coroutines.Add(coroutine);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(child => child.gameObject.name == name);
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class TextAsset : Object
	{
		public string text;

		public override string ToString()
		{
			return text;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Loads from the Resources folder beside the program; the path has no extension.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".xml")) return new TextAsset { name = name, text = File.ReadAllText(file + ".xml") };
			if (File.Exists(file + ".txt")) return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
			if (File.Exists(file + ".png") || File.Exists(file + ".jpg")) return new Texture2D { name = name };
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}

	/// <summary>
	/// Kept in memory; every write is logged.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		static void Set(string key, object value)
		{
			prefs[key] = value;
			Debug.Log("PlayerPrefs: " + key + " = " + value);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Android, as the build parameters say, unless a host sets otherwise.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		/// <summary>
		/// The level loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Player.pendingLevel = name;
		}

		public static void Quit()
		{
			Player.quit = true;
			Debug.Log("Application: quit");
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application: opening " + url);
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer,
		IPhonePlayer,
		Android,
		MetroPlayerX86,
		MetroPlayerX64,
		MetroPlayerARM,
		WP8Player,
	}

	public enum KeyCode
	{
		None,
		Escape,
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI
	{
		/// <summary>
		/// True when the host clicked inside the rect in this frame; GUI coordinates start at the top left.
		/// </summary>
		public static bool Button(Rect position, Texture image)
		{
			return Player.click != null && Player.click[0] >= position.x && Player.click[0] <= position.x + position.width
				&& Player.click[1] >= position.y && Player.click[1] <= position.y + position.height;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Time
	{
		internal static double elapsed;
		public static float timeScale = 1f;
		public static float time { get { return (float)elapsed; } }
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float value)
		{
			return Math.Max(0f, Math.Min(1f, value));
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	}

	public enum WrapMode
	{
		Default,
		Once,
		Loop,
	}

	public enum PlayMode
	{
		StopSameLayer,
		StopAll,
	}

	/// <summary>
	/// No clips exist: it records what plays and what is queued.
	/// </summary>
	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public string playing;
		public readonly List<string> queued = new List<string>();

		public void Play(string animation, PlayMode mode)
		{
			playing = animation;
			if (mode == PlayMode.StopAll) queued.Clear();
		}

		public void PlayQueued(string animation)
		{
			queued.Add(animation);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	/// <summary>
	/// The host's part, not a Unity API: the loaded scene, the scenes a host registers, its input,
	/// and the player loop, one frame a call.
	/// </summary>
	public static class Player
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Action> later = new List<Action>();
		static int frame;
		internal static string pendingLevel;
		internal static float[] click;
		/// <summary>
		/// Set by Application.Quit; the host's loop ends on it.
		/// </summary>
		public static bool quit;

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void PressKey(KeyCode key)
		{
			Input.down.Add(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			Input.up.Add(key);
		}

		/// <summary>
		/// A click in the next frame at a point in GUI coordinates.
		/// </summary>
		public static void Click(float x, float y)
		{
			click = new[] { x, y };
		}

		/// <summary>
		/// Runs in the next frame, as an SDK's callbacks do.
		/// </summary>
		internal static void Later(Action action)
		{
			later.Add(action);
		}

		public static void Frame()
		{
			List<Action> due = later;
			later = new List<Action>();
			foreach (Action action in due) action();
			Send("Start");
			Send("Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy) coroutines.Remove(coroutine);
				else if (frame >= coroutine.resumeFrame && Time.time >= coroutine.until && !coroutine.Next()) coroutines.Remove(coroutine);
			}
			Send("OnGUI");
			if (pendingLevel != null) LoadPendingLevel();
			Time.elapsed += Time.deltaTime;
			frame++;
			Input.down.Clear();
			Input.up.Clear();
			click = null;
		}

		/// <summary>
		/// Start once before the first Update of each enabled behaviour on an active object.
		/// </summary>
		static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray())
			{
				if (!behaviour || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy) continue;
				if (message == "Start")
				{
					if (behaviour.started) continue;
					behaviour.started = true;
				}
				else if (!behaviour.started) continue;
				Call(behaviour, message);
			}
		}

		static void LoadPendingLevel()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.Where(o => !o.kept).ToArray())
			{
				go.destroyed = true;
				foreach (Component component in go.components) component.destroyed = true;
				objects.Remove(go);
			}
			Application.loadedLevelName = level;
			Debug.Log("Application: level " + level + " loaded");
			Action build;
			if (scenes.TryGetValue(level, out build)) build();
		}

		/// <summary>
		/// Calls the method of that name on a script, whatever its visibility, including one declared
		/// in a base class; false when the script has none.
		/// </summary>
		internal static bool Call(Component target, string method, params object[] args)
		{
			if (!(target is MonoBehaviour)) return false;
			for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == method && m.GetParameters().Length <= args.Length)
					.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
				if (found == null) continue;
				try
				{
					found.Invoke(target, found.GetParameters().Length == 0 ? null : args);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogError(e.InnerException);
				}
				return true;
			}
			return false;
		}

		internal class Coroutine
		{
			internal MonoBehaviour owner;
			internal IEnumerator steps;
			internal int resumeFrame;
			internal float until;

			/// <summary>
			/// Runs to the next yield; false once the routine has ended.
			/// </summary>
			internal bool Next()
			{
				if (!steps.MoveNext()) return false;
				WaitForSeconds wait = steps.Current as WaitForSeconds;
				resumeFrame = frame + 1;
				until = wait == null ? 0f : Time.time + wait.seconds;
				return true;
			}
		}
	}
}
