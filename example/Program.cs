/*
 * Drives the game from standard input, playing the part of the engine. It registers the scenes,
 * loads FirstScene and runs 0.2 s of frames before the first report. After that, each input line
 * becomes an input event followed by a frame, or a run of frames. After every command it prints
 * the engine log and every label whose shown state changed. The shown and stick fields carry state
 * from one command to the next, so Start must run before the first Execute.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host: plays the engine's part. It starts in FirstScene and reads typed commands, one a line;
/// after each it prints the labels whose text or visibility changed and the log lines.
/// </summary>
public static class Program {
	/// <summary>
	/// Holds each label's last printed state, either its quoted text or "hidden". Report compares
	/// against it so only changes print, and a label not seen before always prints.
	/// </summary>
	static Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
	/// <summary>
	/// Is non-null only while the stick is held. Frames resends it each frame, and release clears
	/// it.
	/// </summary>
	static MovingJoystick stick;
	static readonly Dictionary<string, KeyCode> keyNames = new Dictionary<string, KeyCode> {
		{ "UP", KeyCode.UpArrow }, { "DOWN", KeyCode.DownArrow }, { "RIGHT", KeyCode.RightArrow }, { "B", KeyCode.B }
	};

	public static void Main(string[] args) {
		// Takes the argument after --platform as a RuntimePlatform name. Enum.Parse throws on an
		// unknown name, which ends the run before Start.
		int at = Array.IndexOf(args, "--platform");
		if (at >= 0 && at + 1 < args.Length) {
			Engine.platform = Enum.Parse<RuntimePlatform>(args[at + 1]);
		}
		Start();
		// Runs round(0.2 / 0.02) = 10 frames before the first report.
		Execute("wait 0.2");
		Report();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			string error = Execute(line);
			if (error != null) Console.WriteLine(error);
			Report();
		}
	}

	public static void Start() {
		Scenes.Register();
		stick = null;
		Application.LoadLevel("FirstScene");
		Engine.Step();
	}

	/// <summary>Runs one command; returns what was wrong with it, or null.</summary>
	public static string Execute(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return null;
		// Engine.Find prefers an active object of that name and falls back to an inactive one. It
		// gives null when no object has the name.
		GameObject target = words.Length > 1 ? Engine.Find(words[1]) : null;
		// Both are read before the command runs, so they are null until a game scene has set them
		// up. A stick or button command at that point ends in the caught NullReferenceException.
		GameObject goat = GoatController.SharedController() ? GoatController.SharedController().gameObject : null;
		GameController game = GameController.SharedController();
		try {
			switch (words[0]) {
			case "play":
			case "mission":
				Controller controller = Controller.SharedController();
				controller.isMissions = words[0] == "mission";
				// Only mission reads the environment and mission numbers from the command; play
				// sets both to 0.
				controller.envNumber = controller.isMissions ? int.Parse(words[1]) : 0;
				controller.missionNumber = controller.isMissions ? int.Parse(words[2]) : 0;
				Application.LoadLevel(Scenes.Game);
				// Returns early, running two frames instead of the single one every other command
				// shares at the end.
				Frames(2);
				return null;
			case "key":
				Engine.Press(keyNames[words[1]]);
				break;
			case "stick":
				Vector2 v = new Vector2(Number(words[1]), Number(words[2]));
				bool starting = stick == null;
				// Builds a fresh stick per command. Only the first command after a release sends
				// On_JoystickMoveStart.
				stick = new MovingJoystick { joystickAxis = v, joystickValue = v };
				if (starting) game.SendMessage("On_JoystickMoveStart", stick);
				break;
			case "release":
				// A release with no held stick still sends the end message, with a zero stick.
				game.SendMessage("On_JoystickMoveEnd", stick ?? new MovingJoystick());
				stick = null;
				break;
			case "button":
				game.SendMessage("On_ButtonDown", words[1]);
				break;
			case "touch":
			case "leave":
				if (!target) return "no object " + words[1];
				Engine.Contact(goat, target, words[0] == "leave");
				break;
			case "send":
				if (!target) return "no object " + words[1];
				// Rejoins the words after the method name into one string argument, so "send X M a
				// b" passes "a b". Without extra words the argument is null.
				target.SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
				break;
			case "view":
				if (!target) return "no object " + words[1];
				Engine.View(target, words[2] == "on");
				break;
			case "wait":
				// Example: wait 0.5 runs round(0.5 / 0.02) = 25 frames, while anything under 0.01
				// s runs none.
				Frames((int)Math.Round(Number(words[1]) / Engine.deltaTime));
				return null;
			case "where":
				if (!target) return "no object " + words[1];
				Animation animation = target.GetComponent<Animation>();
				Console.WriteLine(target.name + " at " + target.transform.position + (target.activeInHierarchy ? "" : ", hidden")
					+ (animation ? ", playing " + (animation.playing ?? "nothing") : ""));
				return null;
			default:
				return "unknown command " + words[0] + " (play, mission ENV N, key UP|DOWN|RIGHT|B, stick X Y, release, button NAME,"
					+ " touch NAME, leave NAME, send NAME METHOD [ARG], view NAME on|off, wait SECONDS, where NAME, quit)";
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is KeyNotFoundException || e is NullReferenceException) {
			return "cannot " + line + ": " + e.Message;
		}
		// Input commands that break out of the switch get one frame, so the game reacts before
		// Report.
		Frames(1);
		return null;
	}

	// While the stick is held, the joystick sends On_JoystickMove every frame.
	static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			// Checked each frame, because a frame may load a scene that removes the game
			// controller.
			if (stick != null && GameController.SharedController()) {
				GameController.SharedController().SendMessage("On_JoystickMove", stick);
			}
			Engine.Step();
		}
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Report() {
		foreach (string line in Engine.log) Console.WriteLine(line);
		// Clearing the log means each line prints once.
		Engine.log.Clear();
		Dictionary<UILabel, string> now = new Dictionary<UILabel, string>();
		foreach (UILabel label in Engine.FindAll<UILabel>()) {
			// Turns newlines into spaces so each label reports on a single line.
			now[label] = label.gameObject.activeInHierarchy ? "\"" + label.text.Replace("\n", " ") + "\"" : "hidden";
			if (!shown.TryGetValue(label, out string before) || before != now[label]) Console.WriteLine(label.name + ": " + now[label]);
		}
		// Replacing the map, rather than merging into it, forgets labels that no longer exist.
		shown = now;
	}
}
