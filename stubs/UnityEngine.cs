// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): not a rebuild, only the members the game's scripts call,
// and Engine, the engine's own part that the start (example/) drives: the build's scenes, frames, input and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { None, Escape }

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Collider : Component { }

	public class Collision {
		public GameObject gameObject;
	}

	public class Transform : Component {
		public System.Numerics.Vector3 eulerAngles;

		/// <summary>
		/// Sums angles without wrapping, unlike Unity, whose eulerAngles stay within 0 to 360.
		/// </summary>
		public void Rotate (float xAngle, float yAngle, float zAngle) {
			eulerAngles += new System.Numerics.Vector3 (xAngle, yAngle, zAngle);
		}
	}

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		readonly List<Component> components = new List<Component> ();

		// A new object belongs to the scene being built.
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () { return GetComponents<T> ().FirstOrDefault (); }

		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		public void SetActive (bool value) { activeSelf = value; }

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.Find (o => o.activeSelf && o.tag == tag);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Input {
		internal static KeyCode key;

		public static bool GetKeyDown (KeyCode key) { return Input.key == key; }

		/// <summary>
		/// True in the same frame as GetKeyDown in this stub, unlike Unity, where it is true in the
		/// frame the key is released.
		/// </summary>
		public static bool GetKeyUp (KeyCode key) { return Input.key == key; }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Mathf {
		public static float Floor (float f) { return MathF.Floor (f); }
	}

	// Kept in memory for the run; a key never set reads 0.
	public static class PlayerPrefs {
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) { return ints.GetValueOrDefault (key); }

		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Engine.scenes[loadedLevel].name; } }

		// Takes effect at the next frame.
		public static void LoadLevel (int index) { Engine.next = index; }

		public static void Quit () {
			Console.WriteLine ("Application.Quit");
			Engine.quit = true;
		}

		public static void OpenURL (string url) { Console.WriteLine ("Application.OpenURL " + url); }
	}

	// The engine's own part: scenes by build index, each built by its Action as its scene file would be, and frames.
	public static class Engine {
		public static List<(string name, Action build)> scenes;
		public static List<GameObject> objects = new List<GameObject> ();
		public static int? next;
		public static bool quit;

		// A new run: nothing kept from before; scene 0 opens at the first frame.
		public static void Boot (List<(string name, Action build)> buildScenes) {
			scenes = buildScenes;
			objects.Clear ();
			PlayerPrefs.ints.Clear ();
			Time.timeScale = 1;
			AudioListener.pause = false;
			quit = false;
			next = 0;
		}

		// Loads the scene asked for, calls Start on new behaviours, the physics messages while time runs, then Update.
		public static void Frame (float seconds, KeyCode key = KeyCode.None, Action physics = null) {
			if (next is int level) {
				next = null;
				objects.Clear ();
				Application.loadedLevel = level;
				scenes[level].build ();
			}
			Time.deltaTime = seconds * Time.timeScale;
			Input.key = key;
			foreach (var behaviour in Behaviours ().Where (b => !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Start", null);
			}
			if (Time.timeScale > 0 && physics != null)
				physics ();
			foreach (var behaviour in Behaviours ().Where (b => b.started))
				Call (behaviour, "Update", null);
			Input.key = KeyCode.None;
		}

		// As Unity's SendMessage: calls the method, private or public, on each behaviour of the object that has it.
		public static void SendMessage (GameObject gameObject, string methodName, object value) {
			// Nothing is reported when no behaviour has the method, unlike Unity's default, which
			// logs an error.
			foreach (var behaviour in gameObject.GetComponents<MonoBehaviour> ())
				Call (behaviour, methodName, value);
		}

		static MonoBehaviour[] Behaviours () {
			return objects.Where (o => o.activeSelf).SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToArray ();
		}

		static void Call (MonoBehaviour behaviour, string methodName, object value) {
			var method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (behaviour, method.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		float fill;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0f, 1f); } }
	}
}
