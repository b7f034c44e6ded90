/*
 * Reads commands, splits each on spaces and hands the work for the first word to Scenes, Engine or
 * PlayerPrefs. After each command it prints a one-line snapshot built by Screen. Screen reports
 * the menu whenever Scenes.menu is set, reading its lock2 to lock10 sprites by reflection.
 * Otherwise it reports the level objects that Scenes built, with Station summing up each stop. A
 * command that cannot be parsed prints a complaint and no snapshot; the loop stops once
 * Application.quit turns true or input runs out.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part: starts in scene 1, takes one command a line from standard input and prints a
/// line of what the screen shows after each.
/// </summary>
static class Program
{
	static void Main ()
	{
		Scenes.Load (1);
		Console.WriteLine (Screen ());
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try {
				switch (words [0]) {
				case "click": Scenes.Click (words [1]); break;
				// Press only stores the key; the frame run here moves it into Input.down, so
				// GetKeyDown sees it during this frame only.
				case "key": Engine.Press (Enum.Parse<KeyCode> (words [1])); Scenes.Frame (); break;
				case "wait": Scenes.Wait (float.Parse (words [1])); break;
				case "bus":
					// Places the bus on the ground at x, z with the given yaw: bus 0 20 90 sets
					// position (0, 0, 20) and eulerAngles (0, 90, 0).
					Scenes.bus.transform.position = new Vector3 (float.Parse (words [1]), 0, float.Parse (words [2]));
					Scenes.bus.transform.eulerAngles = new Vector3 (0, float.Parse (words [3]), 0);
					break;
				case "set": PlayerPrefs.SetInt (words [1], int.Parse (words [2])); break;
				case "load": Scenes.Load (int.Parse (words [1])); break;
				default: Console.WriteLine ("commands: click NAME, key Escape, wait SECONDS, bus X Z YAW, set KEY VALUE, load N"); continue;
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine ("cannot read: " + line);
				continue;
			}
			Console.WriteLine (Screen ());
		}
	}

	static string Screen ()
	{
		var menu = Scenes.menu;
		if (menu != null) {
			var panels = new [] { ("main", menu.mainmenupanel), ("buses", menu.selectbuspanel), ("levels", menu.selectlevelpanel), ("quit", menu.quitgamepanel), ("loading", menu.loadingscreenpanel) };
			// Range(2, 9) yields 2 to 10; a level counts as locked while its sprite's alpha is
			// above 0.
			var locked = Enumerable.Range (2, 9).Where (i => ((UISprite)typeof (MainMenu).GetField ("lock" + i).GetValue (menu)).alpha > 0);
			return string.Format ("menu | panels {0} | bus preview {1} | select [{2}] xp [{3}] points [{4}] | arrows next {5:0.#} previous {6:0.#} | locked levels {7} | chosen bus {8}",
				string.Join (" ", panels.Where (p => p.Item2.alpha > 0).Select (p => p.Item1 + " " + p.Item2.alpha.ToString ("0.##"))),
				Array.FindIndex (menu.buses, b => b.activeSelf), menu.selectlabel.text, menu.xplabel.text, menu.experiencepointslabel.text,
				menu.nextbussprite.alpha, menu.previousbussprite.alpha, string.Join (",", locked), MainMenu.colorselect);
		}
		var passenger = Engine.scene.Contains (Scenes.passenger) ? string.Format ("{0} on board {1} walking {2}", Scenes.passenger.transform.position,
			Scenes.passenger.GetComponent<PassengerAI> ().onboard, Scenes.passenger.GetComponent<Animator> ().GetBool ("Walk")) : "gone";
		// The level number is the scene index less one, so scene 2 prints as level 1.
		return string.Format ("level {0} | bus {1} yaw {2:0.#} | passenger {3} | start {4} | destination {5} | on board {6} delivered {7} | XP {8} | minimap heading {9:0.#} | effect {10}",
			Application.loadedLevel - 1, Scenes.bus.transform.position, Scenes.bus.transform.eulerAngles.y, passenger, Station (Scenes.start), Station (Scenes.destination),
			General.passengersonboard, General.passengercounters, General.ExperiencePoints, Scenes.map.transform.eulerAngles.y,
			Engine.scene.Contains (Scenes.effect) ? Scenes.effect.transform.position.ToString () : "gone");
	}

	static string Station (GameObject station)
	{
		// Expects the BusArrived and ParticleSystem that Scenes.Station puts on each stop; without
		// them this throws.
		var arrived = station.GetComponent<BusArrived> ();
		return string.Format ("arrived {0} camera2 {1} marker {2} particles {3}", arrived.isArrived, arrived.camera2.activeSelf,
			arrived.stationmarker.activeSelf, station.GetComponent<ParticleSystem> ().isPlaying);
	}
}
