// Stand-in for the Unity engine, which can't be had here: the types and members that src/ calls,
// doing their work for real. Engine, at the end, is the engine's own loop and not a Unity type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// The argument is cast to GameObject, so only a GameObject is accepted here. Unity also
		/// takes a component and keeps its whole GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).keep = true;
		}

		/// <summary>
		/// Here the object is removed at once and must be a GameObject. Unity delays destruction
		/// until after the current Update loop, and given a component it destroys only that
		/// component.
		/// </summary>
		public static void Destroy(Object target)
		{
			Engine.objects.Remove((GameObject)target);
		}
	}

	public class GameObject : Object
	{
		public string tag;
		internal bool keep;
		internal List<MonoBehaviour> components = new List<MonoBehaviour>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			// As Unity's serializer does, fields of a [Serializable] class start with their defaults.
			foreach (FieldInfo field in typeof(T).GetFields())
			{
				if (field.GetValue(component) == null && field.FieldType.IsDefined(typeof(SerializableAttribute), false) && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
				{
					field.SetValue(component, Activator.CreateInstance(field.FieldType));
				}
			}
			this.components.Add(component);
			return component;
		}

		public MonoBehaviour GetComponent(Type type)
		{
			return this.components.Find(type.IsInstanceOfType);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// No match gives null, as in Unity, but this stub accepts any tag string, whereas
			// Unity throws for a tag that is not defined.
			return Engine.objects.Find(o => o.tag == tag);
		}
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject;
		internal bool started;

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate });
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Keys live in memory; Save writes them to PlayerPrefs.txt in the working folder, key=value a
	/// line, and the first use reads that file back.
	/// </summary>
	public class PlayerPrefs
	{
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Store()
		{
			if (PlayerPrefs.prefs == null)
			{
				PlayerPrefs.prefs = new Dictionary<string, int>();
				foreach (string line in File.Exists("PlayerPrefs.txt") ? File.ReadAllLines("PlayerPrefs.txt") : new string[0])
				{
					string[] pair = line.Split('=');
					PlayerPrefs.prefs[pair[0]] = int.Parse(pair[1]);
				}
			}
			return PlayerPrefs.prefs;
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.Store()[key] = value;
		}

		public static int GetInt(string key)
		{
			return PlayerPrefs.Store().GetValueOrDefault(key);
		}

		public static void Save()
		{
			File.WriteAllLines("PlayerPrefs.txt", PlayerPrefs.Store().Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			PlayerPrefs.Store().Clear();
		}
	}

	public class Mathf
	{
		public static int Abs(int value)
		{
			return Math.Abs(value);
		}
	}

	public class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void LoadLevel(int index)
		{
			if (index < Engine.build.Length)
			{
				Engine.loading = index;
			}
			else
			{
				Console.WriteLine("Level " + index + " couldn't be loaded: it is not in the build");
			}
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public class Input
	{
		internal static KeyCode? released;

		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static int touchCount
		{
			get { return Input.touches.Length; }
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return Input.released == key;
		}

		public static void ResetInputAxes()
		{
			Input.released = null;
		}
	}

	/// <summary>
	/// The engine's part: scenes by build index, the frame loop on a simulated clock of 0.05 s a
	/// frame, and the typed commands that drive it.
	/// </summary>
	public static class Engine
	{
		internal const double frameTime = 0.05;
		public static Action[] build;
		public static List<GameObject> objects = new List<GameObject>();
		internal static double time;
		public static bool quit;
		internal static bool printing;
		internal static int loading = -1;
		internal static List<Timer> timers = new List<Timer>();

		/// <summary>
		/// An InvokeRepeating call by method name, or a coroutine waiting for its WaitForSeconds.
		/// </summary>
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
			public float rate;
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				// Current is cast to WaitForSeconds, so every yield must be one. Unity also
				// accepts a null yield, which waits one frame.
				Engine.timers.Add(new Timer { owner = owner, routine = routine, due = Engine.time + ((WaitForSeconds)routine.Current).seconds });
			}
		}

		static void Send(MonoBehaviour component, string message)
		{
			// GetMethod without binding flags finds only public methods, whereas Unity also calls
			// a private Awake, Start, Update or OnGUI.
			MethodInfo method = component.GetType().GetMethod(message, Type.EmptyTypes);
			if (method != null && Engine.objects.Contains(component.gameObject))
			{
				method.Invoke(component, null);
			}
		}

		static void Load(int index)
		{
			Engine.loading = -1;
			Engine.objects.RemoveAll(o => !o.keep);
			Application.loadedLevel = index;
			int first = Engine.objects.Count;
			Engine.build[index]();
			foreach (MonoBehaviour component in Engine.objects.Skip(first).SelectMany(o => o.components).ToArray())
			{
				Engine.Send(component, "Awake");
			}
		}

		static void Frame()
		{
			MonoBehaviour[] components = Engine.objects.SelectMany(o => o.components).ToArray();
			foreach (MonoBehaviour component in components)
			{
				if (!component.started)
				{
					component.started = true;
					Engine.Send(component, "Start");
				}
				Engine.Send(component, "Update");
			}
			foreach (Timer timer in Engine.timers.ToArray())
			{
				if (!Engine.objects.Contains(timer.owner.gameObject))
				{
					Engine.timers.Remove(timer);
				}
				else if (timer.due <= Engine.time + 0.0001)
				{
					if (timer.routine == null)
					{
						timer.due = timer.due + timer.rate;
						Engine.Send(timer.owner, timer.method);
					}
					else
					{
						Engine.timers.Remove(timer);
						Engine.Resume(timer.owner, timer.routine);
					}
				}
			}
			foreach (MonoBehaviour component in components)
			{
				Engine.Send(component, "OnGUI");
			}
			Input.released = null;
			Input.touches = new Touch[0];
			GUI.click = null;
			Engine.time = Engine.time + Engine.frameTime;
			if (Engine.loading >= 0)
			{
				Engine.Load(Engine.loading);
			}
		}

		static void TouchFrame(TouchPhase phase, float up)
		{
			Input.touches = new Touch[] { new Touch { phase = phase, deltaPosition = new Vector2(0, up) } };
			Engine.Frame();
		}

		/// <summary>
		/// Runs one command's frames, then one more frame whose drawing is printed.
		/// </summary>
		public static void Command(string line)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
			string command = words.Length > 0 ? words[0] : string.Empty;
			if (command == "tap" && n.Length == 2 || command == "drag" && n.Length == 3)
			{
				Engine.TouchFrame(TouchPhase.Began, 0);
				if (command == "drag")
				{
					Engine.TouchFrame(TouchPhase.Moved, n[2]);
					n[1] = n[1] - n[2];
				}
				GUI.click = new Vector2(n[0], n[1]);
				Engine.TouchFrame(TouchPhase.Ended, 0);
			}
			else if (command == "escape")
			{
				Input.released = KeyCode.Escape;
				Engine.Frame();
			}
			else if (command == "wait" && n.Length == 1)
			{
				for (int i = 0; i < Math.Round(n[0] / Engine.frameTime); i++)
				{
					Engine.Frame();
				}
			}
			else
			{
				Console.WriteLine("commands: tap X Y, drag X Y DY, escape, wait S");
			}
			Engine.Print();
		}

		static void Print()
		{
			if (!Engine.quit)
			{
				Console.WriteLine("--- " + Engine.time.ToString("0.00", CultureInfo.InvariantCulture) + " s, scene " + Application.loadedLevel);
				Engine.printing = true;
				Engine.Frame();
				Engine.printing = false;
			}
		}

		/// <summary>
		/// Starts a run: loads scene 0 of the build, prints its first frame, then runs each line of
		/// input as a command until the input ends or the game quits.
		/// </summary>
		public static void Run(TextReader input)
		{
			Engine.objects.Clear();
			Engine.timers.Clear();
			Engine.time = 0;
			Engine.quit = false;
			Engine.Load(0);
			Engine.Print();
			string line;
			while (!Engine.quit && (line = input.ReadLine()) != null)
			{
				Engine.Command(line);
			}
		}
	}
}
