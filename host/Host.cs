// The host: plays the engine player's part. It loads the first scene, runs the frames and passes the player's commands to the game.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text commands read one per line; frames run only inside a command, so
/// nothing moves between commands.
/// </summary>
public static class Host {
	/// <summary>
	/// Objects with these tags get their world position and heading printed by show.
	/// </summary>
	static readonly string[] placed = { "Player", "Passengers", "Parking", "EndPoint", "MainCamera" };

	public static void Main() {
		PlayerPrefs.file = "playerprefs.txt";
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && Run(line)) {
		}
	}

	public static void Start() {
		// Invariant culture makes float.Parse read "1.5" with a dot and keeps printed numbers the
		// same on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Engine.quit = false;
		Time.timeScale = 1;
		Engine.Load("Splash");
	}

	// Runs one command; false ends the program.
	public static bool Run(string line) {
		// Only the first space splits, so "drive 10 20 90" gives the command "drive" and the rest
		// "10 20 90".
		var words = line.Trim().Split(' ', 2);
		var rest = words.Length > 1 ? words[1] : "";
		try {
			switch (words[0]) {
			case "tap":
				Tap(rest);
				break;
			case "wait":
				// Seconds become whole frames of 0.02 seconds: "wait 1.5" runs 75 frames, stopping
				// early once the game quits.
				for (int frames = (int)Math.Round(float.Parse(rest) / Engine.frame); frames > 0 && !Engine.quit; frames--) {
					Engine.Frame();
				}
				break;
			case "drive":
				// Drive needs three numbers: x, z and heading in degrees. If fewer are given and
				// the bus can be moved, the index error is reported below as a bad command.
				Drive(rest.Split(' ').Select(float.Parse).ToArray());
				break;
			case "key":
				// The key is down for exactly one frame, then released; an unknown key name throws
				// ArgumentException, caught below.
				Engine.key = Enum.Parse<KeyCode>(rest);
				Engine.Frame();
				Engine.key = KeyCode.None;
				break;
			case "show":
				Debug.Log(Engine.scene);
				foreach (var obj in Engine.objects.Where(obj => obj.transform.parent == null).ToList()) {
					Show(obj, "");
				}
				break;
			case "quit":
				return false;
			case "":
				break;
			default:
				Debug.Log("unknown command: " + line);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Debug.Log("bad command: " + line);
		}
		return true;
	}

	// Taps the active button of that name in the next frame.
	static void Tap(string name) {
		// Inactive buttons are skipped, so a button in a hidden panel counts as missing.
		var button = Engine.components.OfType<Button>().FirstOrDefault(b => b.gameObject.name == name && b.gameObject.activeInHierarchy);
		if (button == null) {
			Debug.Log("no button " + name);
		} else {
			// The click is handed to the next frame as input, so it runs after that frame's Start
			// calls and before Update. Interactable is read at that moment, so a button that Start
			// turned off is not clicked.
			Engine.Frame(() => {
				if (button.interactable) button.onClick();
			});
		}
	}

	// Puts the player's bus at x, z facing the heading, as its own controls would, and runs one frame.
	static void Drive(float[] place) {
		// Only an active object tagged Player is found, and the buses are built inactive.
		var bus = GameObject.FindGameObjectWithTag("Player");
		if (bus == null) {
			Debug.Log("no bus");
		} else if (bus.GetComponent<Rigidbody>().isKinematic) {
			Debug.Log("the bus is held");
		} else {
			// The height is kept, so only x and z come from the command.
			bus.transform.position = new Vector3(place[0], bus.transform.position.y, place[1]);
			bus.transform.rotation = Quaternion.Euler(0, place[2], 0);
			Engine.Frame();
		}
	}

	static void Show(GameObject obj, string indent) {
		// Hidden objects are left out along with all their children.
		if (!obj.activeInHierarchy) return;
		var line = indent + obj.name;
		var text = obj.GetComponent<Text>();
		// This is exact equality: only a colour of exactly 1, 0, 0, 1 is marked red.
		if (text != null) line += ": " + text.text + (text.color.Equals(Color.red) ? " (red)" : "");
		var button = obj.GetComponent<Button>();
		if (button != null && !button.interactable) line += " (can't tap)";
		var position = obj.transform.position;
		if (placed.Contains(obj.tag)) line += FormattableString.Invariant($" at {position.x:0.0} {position.y:0.0} {position.z:0.0} heading {obj.transform.eulerAngles.y:0}");
		// A canvas child pushed 500 or more sideways counts as off screen; the game scene parks
		// its result images there at 1000.
		if (obj.transform.parent?.gameObject.name == "Canvas" && Math.Abs(obj.transform.localPosition.x) >= 500) line += " (off screen)";
		Debug.Log(line);
		foreach (var child in obj.transform.children) {
			Show(child.gameObject, indent + "  ");
		}
	}
}
