using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads the scenes, feeds the input typed on standard input, runs frames
/// and prints what the screen would show.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		Start (args.Length > 0 && args [0] == "android");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Console.Write (Run (line));
	}

	// Loads the level list as the engine does at launch, on a 1280 x 720 screen.
	public static void Start (bool android)
	{
		Host.Reset ();
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Host.Scenes [1] = Scenes.LevelList;
		Host.Scenes [2] = Scenes.Game;
		GameController.LoadScene (1);
		// The first frame loads the scene, the second starts it.
		Host.Frame ();
		Host.Frame ();
	}

	static float Number (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static void Mouse (string[] words, bool held)
	{
		Host.Mouse (new Vector3 (Number (words [1]), Number (words [2]), 0f), held);
		Host.Frame ();
	}

	/// <summary>
	/// Runs one command line and returns what it prints.
	/// </summary>
	public static string Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.Length > 0 ? words [0] : "") {
			case "click":
				Mouse (words, true);
				Mouse (words, false);
				return "";
			case "press":
			case "drag":
				Mouse (words, true);
				return "";
			case "release":
				Mouse (words, false);
				return "";
			case "touch":
				if (words.Length % 4 != 1)
					break;
				for (int i = 1; i < words.Length; i += 4)
					Host.Touch (int.Parse (words [i]), Enum.Parse<TouchPhase> (words [i + 1], true), new Vector2 (Number (words [i + 2]), Number (words [i + 3])));
				Host.Frame ();
				return "";
			case "wait":
				Host.Run (Number (words [1]));
				return "";
			case "show":
				return Show ();
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
		}
		return "not a command, skipped: " + line + "\n";
	}

	static string Show ()
	{
		StringBuilder screen = new StringBuilder ();
		foreach (string drawn in GUI.drawn)
			screen.AppendLine (drawn);
		if (Host.Level == 1) {
			List<LevelMenuController> cells = Host.scene.Select (go => go.GetComponent<LevelMenuController> ()).Where (c => c != null).OrderBy (c => c.level).ToList ();
			for (int i = 0; i < cells.Count; i++)
				screen.Append (string.Format ("{0,3}:{1,-7}", cells [i].level, cells [i].isLocked ? "locked" : cells [i].TextMaxScore.GetComponent<TextMesh> ().text) + (i % 7 == 6 ? "\n" : ""));
			return screen.ToString ();
		}
		// Top-down, z 5 at the top; a later tag covers an earlier one on the same cell.
		string[] tags = { "stone", "brick", "item", "key", "bomb", "enemy", "player" };
		char[,] map = new char[11, 17];
		for (int z = 0; z < 11; z++)
			for (int x = 0; x < 17; x++)
				map [z, x] = '.';
		for (int t = 0; t < tags.Length; t++)
			foreach (GameObject go in GameObject.FindGameObjectsWithTag (tags [t])) {
				int x = Mathf.RoundToInt (go.transform.position.x) + 8, z = 5 - Mathf.RoundToInt (go.transform.position.z);
				if (x >= 0 && x < 17 && z >= 0 && z < 11)
					map [z, x] = "#BiKoEP" [t];
			}
		for (int z = 0; z < 11; z++) {
			for (int x = 0; x < 17; x++)
				screen.Append (map [z, x]);
			screen.AppendLine ();
		}
		return screen.ToString ();
	}
}
