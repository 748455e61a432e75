// Stand-in for what Unity reads from and does on the phone: time, input, screen, saved settings, links and vibration.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum TouchPhase { Began }

	public enum KeyCode { None, Delete }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// what the start set for the current frame
	public static class Input {
		static bool down;
		static Vector2 point;
		static KeyCode held;

		public static Vector3 mousePosition { get { return point; } }
		public static int touchCount { get { return down ? 1 : 0; } }

		public static bool GetMouseButton (int button) {
			return down && button == 0;
		}

		public static bool GetKey (KeyCode key) {
			return held != KeyCode.None && key == held;
		}

		/// <summary>
		/// the index is ignored and the phase is always Began, while in Unity a held touch moves on
		/// to later phases.
		/// </summary>
		public static Touch GetTouch (int index) {
			Touch touch = new Touch();
			touch.phase = TouchPhase.Began;
			touch.position = point;
			return touch;
		}

		public static void tap (Vector2 at) {
			down = true;
			point = at;
		}

		public static void press (KeyCode key) {
			held = key;
		}

		internal static void clear () {
			down = false;
			held = KeyCode.None;
		}
	}

	/// <summary>
	/// fixed, unlike Unity's device screen size.
	/// </summary>
	public static class Screen {
		public const int width = 800;
		public const int height = 480;
	}

	public static class Application {
		/// <summary>
		/// the index is ignored and the one scene is rebuilt, where Unity loads the level of that
		/// index.
		/// </summary>
		public static void LoadLevel (int index) {
			Engine.reload = true;
		}

		public static void OpenURL (string url) {
			Console.WriteLine("open: " + url);
		}
	}

	public static class Handheld {
		public static void Vibrate () {
			Console.WriteLine("the phone vibrates");
		}
	}

	// ints kept as name=value lines in the file at path
	public static class PlayerPrefs {
		public static string path = "playerprefs.txt";

		static Dictionary<string, int> read () {
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path)) {
					string[] pair = line.Split('=');
					prefs[pair[0]] = int.Parse(pair[1]);
				}
			return prefs;
		}

		public static bool HasKey (string key) {
			return read().ContainsKey(key);
		}

		public static int GetInt (string key) {
			int value;
			read().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			Dictionary<string, int> prefs = read();
			prefs[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in prefs) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(path, lines);
		}

		public static void DeleteAll () {
			File.Delete(path);
		}
	}
}
