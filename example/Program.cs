// The start: loads the first scene, then passes typed input to the frame loop and prints a status line a command.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const string HELP = "commands: down F X Y | move F X Y | up F | key NAME | wait SECONDS | answer yes|no | ad | quit";

	/// <summary>
	/// Holds the last position of each finger from 0 to 9. An "up" command gives no coordinates, so
	/// it ends the touch at the spot stored here.
	/// </summary>
	static Vector2[] fingers = new Vector2[10];

	public static void Main(string[] args) {
		Scenes.Start(args.Length > 0 ? args[0] : "TitleScene");
		string line;
		// The loop stops on the quit command, at the end of input, or once the application has
		// quit.
		while (!Application.HasQuit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			// A command that is unknown or badly formed prints the help line and no status line.
			if (!Run(words)) {
				Console.WriteLine(HELP);
				continue;
			}
			Console.WriteLine(Status());
		}
	}

	static bool Run(string[] words) {
		int finger;
		float x, y, seconds;
		KeyCode key;
		string command = words[0];
		// The finger index must be between 0 and 9. Coordinates are parsed with the invariant
		// culture, so "1.5" reads the same under any locale.
		if ((command == "down" || command == "move") && words.Length == 4 && int.TryParse(words[1], out finger) && finger >= 0 && finger < fingers.Length
			&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			fingers[finger] = new Vector2(x, y);
			Input.SetTouch(finger, command == "down" ? TouchPhase.Began : TouchPhase.Moved, fingers[finger]);
			EngineLoop.Frame();
		}
		else if (command == "up" && words.Length == 2 && int.TryParse(words[1], out finger) && finger >= 0 && finger < fingers.Length) {
			Input.SetTouch(finger, TouchPhase.Ended, fingers[finger]);
			EngineLoop.Frame();
		}
		else if (command == "key" && words.Length == 2 && Enum.TryParse(words[1], true, out key)) {
			// The key is held down for one frame and released on the next, so it reads as a single
			// press.
			Input.SetKey(key, true);
			EngineLoop.Frame();
			Input.SetKey(key, false);
			EngineLoop.Frame();
		}
		else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			// Advances the loop by the given number of seconds, not by one frame.
			EngineLoop.Run(seconds);
		}
		else if (command == "answer" && words.Length == 2 && (words[1] == "yes" || words[1] == "no") && AndroidNativeDialog.Instance) {
			AndroidNativeDialog.Instance.Answer(words[1] == "yes");
			EngineLoop.Frame();
		}
		else if (command == "ad" && words.Length == 1) {
			// Only marks a video as available. No frame runs until the next command.
			ADCAdManager.Instance.SetVideoAvailable(true);
		}
		else {
			return false;
		}
		return true;
	}

	static string Status() {
		string status = string.Format(CultureInfo.InvariantCulture, "t={0:0.00} scene={1}", Time.time, Application.loadedLevelName);
		// Game fields appear only when the game, character and spawn singletons all exist, as they
		// do in a stage scene. For example, progress 30 on a stage width of 120 prints
		// progress=0.25.
		if (GameManager.Instance && Character.Instance && GimmickSpawn.Instance) {
			Vector3 pos = Character.Instance.transform.position;
			status += string.Format(CultureInfo.InvariantCulture, " game={0} char={1} pos=({2:0.00}, {3:0.00}) energy={4:0}/{5:0} progress={6:0.00}",
				GameManager.Instance.GameState, Character.Instance.CharacterState, pos.x, pos.y,
				EnergyManager.Instance.Energy, EnergyManager.Instance.MAX_ENERGY,
				GimmickSpawn.Instance.Progress / GimmickSpawn.Instance.StageWidth);
		}
		return status;
	}
}
