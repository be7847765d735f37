// Stand-in for Unity's player loop: it loads one behaviour and runs its frames as Unity calls a
// script, Awake and Start on load, then each frame Update, the due routines and the OnGUI passes.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// 1/32 s sums exactly in a float, so (int)Time.time does not drift.
		public const float Step = 1f / 32;
		// What the last frame's repaint pass drew.
		public static List<string> Drawn = new List<string>();
		static MonoBehaviour current;

		public static void Load(MonoBehaviour behaviour) {
			current = behaviour;
			Call("Awake");
			Call("Start");
		}

		// Runs one frame, with a click at screen pixel click[0], click[1] when one is given. When
		// the script asked for a scene, drops the behaviour with its routines and returns that
		// scene, an index or a name.
		public static object Frame(float[] click) {
			Time.time += Step * Time.timeScale;
			Call("Update");
			current?.ResumeDue();
			Call("OnGUI"); // layout
			if (click != null) {
				GUI.click = click;
				Call("OnGUI");
				GUI.click = null;
			}
			GUI.drawn = new List<string>();
			Call("OnGUI"); // repaint
			Drawn = GUI.drawn;
			GUI.drawn = null;
			var asked = Application.asked;
			Application.asked = null;
			if (asked != null)
				current = null;
			return asked;
		}

		static void Call(string name) {
			current?.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(current, null);
		}
	}
}
