// Example host: does Unity's part for one level of GUI_Controller, through the frame loop in
// stubs/, and takes typed commands (see README.md).
using System;
using System.Globalization;
using UnityEngine;

public static class Host {
	public static void Main(string[] args) {
		// The level defaults to 1 without an argument, and int.Parse throws on one that is not a
		// number; after that, each input line is one command until input ends.
		Load(args.Length > 0 ? int.Parse(args[0]) : 1);
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	// Builds the level as its scene would, then loads it.
	public static void Load(int level) {
		// Set before Engine.Load, so it is in place when Awake and Start run.
		Application.loadedLevel = level;
		var gui = new GUI_Controller { time_Limit = 60, totalanimals = 3, hint = "Hunt 3 animals before the time runs out", btnsound = new AudioClip { name = "btnsound" } };
		// Each public Texture or GUIStyle field gets a placeholder named after the field, so drawn
		// lines and buttons print that name, such as startstyle.
		foreach (var field in typeof(GUI_Controller).GetFields()) {
			if (field.FieldType == typeof(Texture))
				field.SetValue(gui, new Texture { name = field.Name });
			if (field.FieldType == typeof(GUIStyle))
				field.SetValue(gui, new GUIStyle { name = field.Name });
		}
		Console.WriteLine("level " + level);
		Engine.Load(gui);
	}

	public static void Run(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Every command but wait runs one frame, and a click goes only into the first frame.
		int frames = 1, a = 0, b = 0;
		float[] click = null;
		switch (words.Length > 0 ? words[0] : "") {
		case "click" when words.Length == 3 && Number(words[1], out a) && Number(words[2], out b):
			click = new float[] { a, b };
			break;
		case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
			// Seconds become frames at Engine.Step: wait 1.9 gives 1.9 × 32 = 60.8, rounded to 61
			// frames.
			frames = (int)Math.Round(seconds / Engine.Step);
			break;
		case "kill" when words.Length == 1:
			GUI_Controller.killedBear++;
			break;
		case "level" when words.Length == 2 && Number(words[1], out a):
			Load(a);
			break;
		case "pref" when words.Length == 2:
			Console.WriteLine(words[1] + " " + PlayerPrefs.GetInt(words[1]));
			break;
		case "pref" when words.Length == 3 && Number(words[2], out a):
			PlayerPrefs.SetInt(words[1], a);
			break;
		case "screen" when words.Length == 3 && Number(words[1], out a) && Number(words[2], out b):
			Screen.width = a;
			Screen.height = b;
			break;
		default:
			// Returns before any frame runs, so a bad command leaves time and drawing unchanged.
			Console.WriteLine("unknown command or number: " + line);
			return;
		}
		for (int i = 0; i < frames; i++) {
			var scene = Engine.Frame(i == 0 ? click : null);
			// Only the last frame's repaint is printed, so a long wait shows just its final
			// screen.
			if (i == frames - 1)
				foreach (var drawn in Engine.Drawn)
					Console.WriteLine("  " + drawn);
			// An index reloads through Load, and later frames run on the new behaviour; a scene
			// name is only printed.
			if (scene is int index)
				Load(index);
			else if (scene != null)
				Console.WriteLine("scene " + scene);
		}
	}

	static bool Number(string word, out int value) {
		return int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
	}
}
