// Stand-in for the Unity engine, which no registry serves: only the UnityEngine and UnityEngine.UI members
// that the scripts, the example and the tests call, with Unity's frame loop and PlayerPrefs kept in PlayerPrefs.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Here Destroy takes effect at once, unlike Unity, which waits for the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj is GameObject gameObject) {
				GameObject.all.Remove(gameObject);
				foreach (var component in gameObject.components.ToList())
					Destroy(component);
			}
			if (obj is Component destroyed && destroyed.gameObject.components.Remove(destroyed))
				destroyed.Call("OnDestroy");
		}

		// No other scene is loaded here, so nothing is unloaded
		public static void DontDestroyOnLoad (Object obj) {}
	}

	public class HideInInspector : Attribute {}

	public class GameObject : Object {
		public static List<GameObject> all = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public Transform transform;
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		// False while it or a parent is inactive
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Here SetActive runs no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public static GameObject Find (string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			component.Call("Awake");
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		// Calls a message such as Start or Update, as the engine does, when the script has it
		internal void Call (string message) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public struct Vector3 {
		public float x, y, z;
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 eulerAngles;

		/// <summary>
		/// Here negative turns give negative angles, unlike Unity, which reports 0 to 360.
		/// </summary>
		public void Rotate (float x, float y, float z) {
			eulerAngles.x = (eulerAngles.x + x) % 360;
			eulerAngles.y = (eulerAngles.y + y) % 360;
			eulerAngles.z = (eulerAngles.z + z) % 360;
		}
	}

	// Blank placeholders for the art and the sounds: just a name
	public class Sprite : Object {}
	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		bool playing;

		// A disabled source doesn't play
		public bool isPlaying { get { return playing && enabled; } }
		public void Play () { playing = enabled; }
		public void Stop () { playing = false; }
	}

	public enum KeyCode { Escape }

	public static class Input {
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		// The host presses a key: it is down for the next frame
		public static void PressKey (KeyCode key) { keysDown.Add(key); }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains(key); }
		internal static void EndFrame () { keysDown.Clear(); }
	}

	// Kept across runs in PlayerPrefs.txt in the working directory, one key=value a line, read at first use
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				return prefs ??= File.Exists(file)
					? File.ReadAllLines(file).Where(l => l.Contains('=')).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
					: new Dictionary<string, string>();
			}
		}

		public static int GetInt (string key) { return Prefs.TryGetValue(key, out var value) ? int.Parse(value) : 0; }
		public static float GetFloat (string key) { return Prefs.TryGetValue(key, out var value) ? float.Parse(value) : 0; }
		public static void SetInt (string key, int value) { Prefs[key] = "" + value; }
		public static void SetFloat (string key, float value) { Prefs[key] = "" + value; }
		/// <summary>
		/// Here the file keeps its contents until Save, unlike Unity's DeleteAll.
		/// </summary>
		public static void DeleteAll () { prefs = new Dictionary<string, string>(); }
		public static void Save () { File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Application {
		public static int loadedLevel = -1;

		// No other scene can be loaded here: the level asked for is recorded and printed
		public static void LoadLevel (int level) {
			loadedLevel = level;
			Console.WriteLine("Loading level " + level);
		}

		// One frame, as Unity runs it: Start once, before the first Update, of each behaviour enabled on an active object
		public static void RunFrame () {
			var running = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (var behaviour in running.Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (var behaviour in running)
				behaviour.Call("Update");
			Input.EndFrame();
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
