// Stand-in for the Unity engine, which can't be had here: the members that the scripts call, and the
// host's side that Unity keeps to itself (building scenes, running frames, inputs), with one log of
// what a user would see or what leaves the app. Drawing is the renderer's and does nothing here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, Landscape }

	/// <summary>
	/// The host's side: it loads the scene asked for at the start of a frame, then runs each frame in
	/// Unity's order: every Start, then Update and OnGUI, then coroutines whose wait has passed, then
	/// those waiting for the end of the frame.
	/// </summary>
	public static class Engine
	{
		public const float frameTime = 0.05f;
		public static readonly List<string> log = new List<string>();
		public static Action<string> onLog;
		public static bool quit;
		internal static string pending;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Component> fresh = new List<Component>();
		static readonly List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>>();
		static Action<string> builder;
		static int frame;

		static float now { get { return frame * frameTime; } }

		public static void Log(string line)
		{
			log.Add(line);
			if (onLog != null) onLog(line);
		}

		/// <summary>Starts the app afresh with the first scene and runs its first frame.</summary>
		public static void Begin(Action<string> sceneBuilder, string firstScene)
		{
			builder = sceneBuilder;
			log.Clear();
			quit = false;
			frame = 0;
			pending = firstScene;
			Frame();
		}

		public static void Frame()
		{
			if (pending != null)
			{
				scene.Clear();
				fresh.Clear();
				waiting.Clear();
				Log("load " + pending);
				string name = pending;
				pending = null;
				builder(name);
			}
			foreach (Component c in fresh.ToList())
			{
				if (c.gameObject.activeSelf && fresh.Remove(c)) Call(c, "Start");
			}
			Each("Update");
			Each("OnGUI");
			Resume(at => at >= 0 && at <= now);
			Resume(at => at < 0);
			Input.keyDown = KeyCode.None;
			frame++;
		}

		static void Each(string method)
		{
			foreach (GameObject o in scene.ToList())
			{
				foreach (Component c in o.components.ToList())
				{
					if (o.activeSelf && !fresh.Contains(c)) Call(c, method);
				}
			}
		}

		static void Resume(Func<float, bool> due)
		{
			foreach (var w in waiting.Where(w => due(w.Key)).ToList())
			{
				waiting.Remove(w);
				Step(w.Value);
			}
		}

		/// <summary>Runs a coroutine up to its next yield and files it under the time it waits for; -1 is the end of the frame.</summary>
		internal static void Step(IEnumerator routine)
		{
			if (!Try(routine.MoveNext, "coroutine")) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			waiting.Add(new KeyValuePair<float, IEnumerator>(routine.Current is WaitForEndOfFrame ? -1 : now + (wait != null ? wait.seconds : 0), routine));
		}

		/// <summary>Calls a method without arguments by name, as Unity calls Start and Update; false where there is none.</summary>
		internal static bool Call(object target, string method)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m != null) Try(() => { m.Invoke(target, null); return true; }, target.GetType().Name + "." + method);
			return m != null;
		}

		static bool Try(Func<bool> step, string where)
		{
			try
			{
				return step();
			}
			catch (Exception e)
			{
				Log("error in " + where + ": " + (e.InnerException ?? e).GetType().Name);
				return false;
			}
		}
	}

	public class GameObject
	{
		public string name;
		bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.scene.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Log((value ? "show " : "hide ") + name);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			Engine.fresh.Add(c);
			return c;
		}

		/// <summary>Calls the method on each component that has it, as a button's tap does.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToList()) received |= Engine.Call(c, methodName);
			if (!received) Engine.Log("error: " + name + " has no receiver for " + methodName);
		}

		/// <summary>Only active objects of the loaded scene are found.</summary>
		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(o => o.active && o.name == name);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.GetComponent<Transform>(); } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>Runs the coroutine at once up to its first yield.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(routine);
		}
	}

	public class Transform : Component { }

	public class RectTransform : Transform { }

	public class TextMesh : Component
	{
		string shown;

		public string text
		{
			get { return shown; }
			set
			{
				if (shown != value) Engine.Log("text " + gameObject.name + " " + value);
				shown = value;
			}
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame { }

	public static class Time
	{
		public static float deltaTime { get { return Engine.frameTime; } }
	}

	public static class Input
	{
		/// <summary>Host side: the key that is down for this frame.</summary>
		public static KeyCode keyDown;

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}
	}

	/// <summary>Host side: the device's screen, set before the first scene.</summary>
	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static float dpi = 440;
		static ScreenOrientation current;

		public static ScreenOrientation orientation
		{
			get { return current; }
			set
			{
				current = value;
				Engine.Log("orientation " + value);
			}
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel = "";
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Engine.Log("open " + url);
		}

		public static void Quit()
		{
			Engine.quit = true;
			Engine.Log("quit");
		}
	}

	public static class Mathf
	{
		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

		public static float Clamp01(float value)
		{
			return Math.Clamp(value, 0f, 1f);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public class Texture { }

	public class Texture2D : Texture
	{
		public static readonly Texture2D blackTexture = new Texture2D();
	}

	/// <summary>Immediate-mode drawing; the renderer's part, so drawing does nothing here.</summary>
	public static class GUI
	{
		public static Color color;

		public static void DrawTexture(Rect position, Texture image) { }
	}

	/// <summary>
	/// Android's Java bridge, plain: each object remembers the calls made on it, a static field is a
	/// value named after its class and field, builder calls return the object itself, and a call
	/// without a result, such as startActivity, is logged with all that its arguments hold.
	/// </summary>
	public class AndroidJavaObject
	{
		readonly string className;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			string value = className + "." + fieldName;
			return (T)(typeof(T) == typeof(string) ? (object)value : new AndroidJavaObject(value));
		}

		public T Call<T>(string methodName, params object[] args)
		{
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			return this is T self ? self : default(T);
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
			Engine.Log("java " + this);
		}

		public override string ToString()
		{
			return className + string.Concat(calls.Select(c => "." + c));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene loads at the start of the next frame.</summary>
		public static void LoadScene(string sceneName)
		{
			Engine.pending = sceneName;
		}
	}
}

namespace UnityEngine.UI { }
