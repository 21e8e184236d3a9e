// A stand-in for the Unity engine, not the engine: the frame loop, scenes, time, input and what a
// player would see and hear, printed one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// Runs the loaded scene one frame of 1/60 s at a time: Start, Update, coroutines, triggers and
	/// OnGUI, then the objects destroyed and the scene loaded in that frame.
	/// </summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static int frame;
		internal static string nextScene;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float resumeAt;
		}

		public static void Print(string what)
		{
			Console.WriteLine(Time.time.ToString("F2") + " " + what);
		}

		public static void Frame()
		{
			List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts)
			{
				if (!script.started && script.gameObject.activeInHierarchy)
				{
					script.started = true;
					Call(script, "Start");
				}
			}
			Call(scripts, "Update");
			foreach (Routine routine in routines.ToList())
			{
				if (!routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
				else if (routine.frame < frame && Time.time >= routine.resumeAt) Step(routine);
			}
			Triggers();
			Call(scripts, "OnGUI");
			GUI.shown = GUI.showing;
			GUI.showing = new List<string>();
			foreach (GameObject obj in doomed) Remove(obj);
			doomed.Clear();
			if (nextScene != null)
			{
				objects.Clear();
				routines.Clear();
				touching.Clear();
				Print("scene " + nextScene);
				scenes[nextScene]();
				nextScene = null;
			}
			Input.down.Clear();
			Input.up.Clear();
			frame++;
		}

		static void Remove(GameObject obj)
		{
			obj.destroyed = true;
			objects.Remove(obj);
			foreach (Transform child in obj.transform.children) Remove(child.gameObject);
		}

		static void Call(List<MonoBehaviour> scripts, string method)
		{
			foreach (MonoBehaviour script in scripts)
			{
				if (script.started && script.gameObject.activeInHierarchy) Call(script, method);
			}
		}

		/// <summary>Calls a script's message method, private or public, found by name as the engine does.</summary>
		static void Call(MonoBehaviour script, string method, params object[] args)
		{
			MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null) found.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.frame = frame;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
		}

		/// <summary>Sends OnTriggerEnter to both sides, and their parents, of each pair of colliders that came to overlap.</summary>
		static void Triggers()
		{
			List<Collider> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (N.Vector3.Distance(a.worldCenter, b.worldCenter) >= a.radius + b.radius) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Send(a, b);
					Send(b, a);
				}
			}
			touching = now;
		}

		static void Send(Collider to, Collider other)
		{
			for (Transform t = to.transform; t != null; t = t.parent)
			{
				foreach (MonoBehaviour script in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(script, "OnTriggerEnter", other);
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>The game clock: every clock follows the frames, so runs repeat exactly.</summary>
	public static class Time
	{
		public static float time { get { return Engine.frame / 60f; } }
		public static float deltaTime { get { return 1 / 60f; } }
		public static float realtimeSinceStartup { get { return time; } }
	}

	public enum KeyCode { Return, Escape, UpArrow, DownArrow }

	/// <summary>Keys, buttons and axes by name, set by the start between frames.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

		public static void Press(string name)
		{
			held.Add(name);
			down.Add(name);
		}

		public static void Release(string name)
		{
			held.Remove(name);
			up.Add(name);
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
	}

	public static class Application
	{
		/// <summary>Loads the scene that the start registered under that name at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			if (!Engine.scenes.ContainsKey(name)) throw new ArgumentException("no scene is registered as " + name);
			Engine.nextScene = name;
		}

		public static void Quit()
		{
			Engine.Print("quit");
			Engine.quit = true;
		}
	}

	/// <summary>Values kept for the run; 0 for a key never set.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log " + message); }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class GUI
	{
		internal static List<string> shown = new List<string>(), showing = new List<string>();

		/// <summary>Prints a label whose text is new or changed since the last frame.</summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			if (!shown.Contains(text)) Engine.Print("label " + text);
			showing.Add(text);
		}
	}

	public class GUIStyle
	{
		public Font font;
	}
}
