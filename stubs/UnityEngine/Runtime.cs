// Stand-in for the rest of Unity that the scripts call: prefs, time, input, screen, application, camera,
// animation, audio, lights, attributes, and the phone's Java bridge (which carries out nothing and logs each call).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only, unlike Unity's PlayerPrefs, which persist between runs;
		/// Engine.Reset empties them.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		internal static KeyCode? key;
		internal static bool mouseUp;
		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// GetKey and GetKeyDown give the same answer, true only in the frame a key was pressed,
		/// since Engine.Frame clears it; Unity's GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode k) { return key == k; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void Clear()
		{
			key = null;
			mouseUp = false;
		}
	}

	public static class Screen {
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;
		public static int sleepTimeout;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum RuntimePlatform { Android = 11 }

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Always Android here; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.pending = name; }
		/// <summary>
		/// These only log, where Unity opens the link and quits the player.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("open URL " + url); }
		public static void Quit() { Engine.Log("quit"); }
	}

	public static class Debug {
		public static void Log(object message) { Engine.Log(message.ToString()); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Camera : Behaviour {
		public float farClipPlane = 1000;

		public static Camera main
		{
			get
			{
				GameObject o = Engine.Objects.Find(c => c.tag == "MainCamera" && c.activeInHierarchy && c.GetComponent<Camera>() != null && c.GetComponent<Camera>().enabled);
				return o == null ? null : o.GetComponent<Camera>();
			}
		}

		// Orthographic, one world unit a pixel, the screen's centre on the camera's axis.
		public Ray ScreenPointToRay(Vector3 point)
		{
			return new Ray(transform.position + transform.rotation * new Vector3(point.x - Screen.width / 2f, point.y - Screen.height / 2f, 0), transform.forward);
		}
	}

	public class AnimationState {
		public float speed = 1;
	}

	public class Animation : Behaviour {
		public string playing;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clip]
		{
			get
			{
				if (!states.ContainsKey(clip))
					states[clip] = new AnimationState();
				return states[clip];
			}
		}

		public void Play(string clip) { playing = clip; }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() { played.Add(clip); }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Light : Behaviour {
	}

	public class Sprite : Object {
	}

	public class HideInInspector : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class AndroidJavaObject {
		internal readonly string className;

		internal AndroidJavaObject(string className) { this.className = className; }

		public void Call(string method, params object[] args) { Engine.Log("java " + className + "." + method + "(" + string.Join(", ", args) + ")"); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }

		// Returns a handle on the Java object the call would give.
		public T CallStatic<T>(string method, params object[] args) where T : AndroidJavaObject
		{
			Engine.Log("java " + className + "." + method + "(" + string.Join(", ", args) + ")");
			return (T)new AndroidJavaObject(className);
		}
	}
}
