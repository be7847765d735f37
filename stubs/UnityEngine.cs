// Stand-in for the Unity engine, which can't be had here: only the members that
// src/GUI_Controller.cs calls. Nothing is drawn; the repaint pass keeps what would be.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero => new Vector3();
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	// Translation and scale only: Quaternion.identity is the one rotation there is.
	public struct Matrix4x4 {
		Vector3 position, scale;

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) {
			return new Matrix4x4 { position = position, scale = scale };
		}

		internal Rect Apply(Rect r) {
			return new Rect(r.x * scale.x + position.x, r.y * scale.y + position.y, r.width * scale.x, r.height * scale.y);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	// Placeholders: a name tells which one was used.
	public class Texture { public string name; }
	public class AudioClip { public string name; }
	public class GUIStyle { public string name; }

	public class AudioSource {
		public void PlayOneShot(AudioClip clip) {
			System.Console.WriteLine("sound " + clip.name);
		}
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3 { x = 1, y = 1, z = 1 });
		// Set by the frame loop: the repaint pass's list, and the click pass's point in screen
		// pixels until a button takes it.
		internal static List<string> drawn;
		internal static float[] click;

		public static void DrawTexture(Rect position, Texture image) {
			Draw(image.name, position);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Draw(text, position);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			var r = Draw(style.name, position);
			if (click == null || click[0] < r.x || click[0] >= r.x + r.width || click[1] < r.y || click[1] >= r.y + r.height)
				return false;
			click = null;
			return true;
		}

		static Rect Draw(string what, Rect position) {
			var r = matrix.Apply(position);
			drawn?.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4}", what, r.x, r.y, r.width, r.height));
			return r;
		}
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}

	public static class Time {
		// Scaled time: the frame loop adds each step times timeScale.
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application {
		public static int loadedLevel;
		// The scene asked for, an index or a name, loaded by the host at the end of the frame.
		internal static object asked;

		public static void LoadLevel(int index) { asked = index; }
		public static void LoadLevel(string name) { asked = name; }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) {
			ints.TryGetValue(key, out var value);
			return value;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld {
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) {
			System.Console.WriteLine("activity indicator " + style);
		}

		public static void StartActivityIndicator() {
			System.Console.WriteLine("activity indicator on");
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine { }

	public class MonoBehaviour {
		public AudioSource audio { get; } = new AudioSource();
		readonly List<(IEnumerator routine, float due)> routines = new List<(IEnumerator, float)>();

		// Runs the routine at once up to its first yield.
		public Coroutine StartCoroutine(IEnumerator routine) {
			Next(routine);
			return new Coroutine();
		}

		void Next(IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		// Resumes the routines whose wait has passed in scaled time.
		internal void ResumeDue() {
			var due = routines.FindAll(r => r.due <= Time.time);
			routines.RemoveAll(r => r.due <= Time.time);
			due.ForEach(r => Next(r.routine));
		}
	}
}
