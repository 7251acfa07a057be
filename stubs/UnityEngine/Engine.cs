// Stand-in for the Unity host: the scene's objects, the frame loop, coroutines, scene loading, and the
// one log of what a person would see. The start (examples/Host) and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine {
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<string> Lines = new List<string>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static string pending;
		internal static int frame;
		internal static double clock;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Log(string line)
		{
			Console.WriteLine(line);
			Lines.Add(line);
		}

		public static void Reset()
		{
			ClearScene();
			Lines.Clear();
			PlayerPrefs.values.Clear();
			Application.loadedLevelName = null;
			frame = 0;
			clock = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Screen.SetResolution(800, 480, true);
			Input.Clear();
		}

		// Every object and coroutine of the old scene is gone; the builder of the new one makes its objects.
		public static void Load(string name)
		{
			ClearScene();
			Application.loadedLevelName = name;
			Log("load scene " + name);
			Action build;
			if (Scenes.TryGetValue(name, out build))
				build();
		}

		static void ClearScene()
		{
			Objects.Clear();
			routines.Clear();
			Physics.Clear();
			pending = null;
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = Time.timeScale / 30f;
			clock += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.awoken && b.enabled && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			Each("Update");
			foreach (Routine r in routines.ToArray())
				if (r.frame < frame && clock + 1e-6 >= r.until && routines.Contains(r))
					r.Step();
			Each("LateUpdate");
			Physics.Contacts();
			Input.Clear();
			if (pending != null)
				Load(pending);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 30); i > 0; i--)
				Frame();
		}

		public static void Press(KeyCode key)
		{
			Input.key = key;
		}

		public static void Tap(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseUp = true;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject o in Objects.ToArray())
				if (o.activeInHierarchy)
					foreach (Component c in o.components)
						if (c is MonoBehaviour b)
							all.Add(b);
			return all;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Send(b, message);
		}

		// Physics messages reach every behaviour of an active object, enabled or not.
		internal static void Message(GameObject target, string message, object argument)
		{
			if (target.activeInHierarchy)
				foreach (Component c in target.components.ToArray())
					if (c is MonoBehaviour b)
						Send(b, message, argument);
		}

		// Calls the method of that name whatever its visibility, with the argument if it takes one.
		internal static object Send(MonoBehaviour b, string message, object argument = null)
		{
			MethodInfo m;
			if (!methods.TryGetValue((b.GetType(), message), out m))
				methods[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return null;
			return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { argument }, null);
		}
	}

	class Routine {
		public MonoBehaviour owner;
		public string name;
		public IEnumerator body;
		public int frame;
		public double until;

		// Runs to the next yield: null waits a frame, WaitForSeconds waits scaled time.
		public void Step()
		{
			if (!body.MoveNext())
			{
				Engine.routines.Remove(this);
				return;
			}
			frame = Engine.frame;
			WaitForSeconds wait = body.Current as WaitForSeconds;
			until = wait == null ? 0 : Engine.clock + wait.seconds;
		}
	}
}
