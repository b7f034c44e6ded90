/*
 * Load installs Build as Engine.build and calls Application.LoadLevel, which clears every object
 * and calls back into Build with the index. Build fills the static fields: the menu scene sets
 * menu, and a level sets bus, the two stations, the passenger, the minimap camera and the effect.
 * A menu load does not clear the level fields, so they still refer to the last level's objects,
 * which have already left Engine.scene. Frame, Wait and Click all advance time in steps of 0.02
 * seconds.
 */
using UnityEngine;

/// <summary>
/// Builds the scenes the scripts expect, wired as the scene files would wire them, and runs their
/// frames. Scene 1 is the menu; scenes 2 to 11 are levels.
/// </summary>
public static class Scenes
{
	public static MainMenu menu;
	public static GameObject bus, passenger, start, destination, map, effect;

	public static void Load (int index)
	{
		Engine.build = Build;
		Application.LoadLevel (index);
	}

	public static void Frame () { Engine.Frame (0.02f); }

	public static void Wait (float seconds)
	{
		// The frame count is rounded: 1.1 seconds gives 55 frames, 0.06 gives 3, and anything
		// under 0.01 gives none.
		for (int i = (int)System.Math.Round (seconds / 0.02f); i > 0; i--) Frame ();
	}

	// One frame, then the press, as the UI hands it on; an arrow whose sprite is hidden takes none.
	public static void Click (string button)
	{
		Frame ();
		var method = typeof (MainMenu).GetMethod (button);
		if (menu == null || method == null) {
			System.Console.WriteLine ("no button " + button);
			return;
		}
		var arrow = button == "NextBusButton" ? menu.nextbussprite : button == "PreviousBusButton" ? menu.previousbussprite : null;
		if (arrow == null || arrow.alpha > 0) method.Invoke (menu, null);
	}

	static void Build (int index)
	{
		// Cleared first so that, in a level, Program.Screen and Click treat the menu as absent.
		menu = null;
		if (index == 1) BuildMenu ();
		else BuildLevel ();
	}

	static void BuildMenu ()
	{
		menu = Add<MainMenu> ();
		menu.mainmenupanel = Panel (1);
		menu.selectbuspanel = Panel (0);
		menu.selectlevelpanel = Panel (0);
		menu.quitgamepanel = Panel (0);
		menu.loadingscreenpanel = Add<UIPanel> ();
		menu.loadingscreenpanel.alpha = 0;
		menu.buses = new GameObject[5];
		for (int i = 0; i < 5; i++) menu.buses [i] = new GameObject ();
		menu.nextbussprite = Add<UISprite> ();
		menu.previousbussprite = Add<UISprite> ();
		// The fields lock2 to lock10 are set by name; each sprite starts visible at alpha 1.
		for (int i = 2; i <= 10; i++) typeof (MainMenu).GetField ("lock" + i).SetValue (menu, Add<UISprite> ());
		menu.selectlabel = Add<UILabel> ();
		menu.xplabel = Add<UILabel> ();
		menu.experiencepointslabel = Add<UILabel> ();
		Add<AdmobInterstitial> ();
	}

	static void BuildLevel ()
	{
		bus = Place (0, 0);
		// BusArrived reacts only to this tag, and the bus needs a collider for any trigger to
		// fire.
		bus.tag = "Vehicle";
		bus.AddComponent<Collider> ();
		start = Station (0, 20);
		destination = Station (0, 100);
		// Three units from the start stop at (0, 0, 20), outside the one-unit trigger reach.
		passenger = Place (3, 20);
		var ai = passenger.AddComponent<PassengerAI> ();
		ai.startbusstation = start;
		ai.destinationbusstation = destination;
		ai.bus = bus;
		passenger.AddComponent<Animator> ();
		passenger.AddComponent<CapsuleCollider> ();
		map = Place (0, 0);
		// Fifty units up and pitched 90 degrees to look straight down.
		map.transform.position = new Vector3 (0, 50, 0);
		map.transform.eulerAngles = new Vector3 (90, 0, 0);
		map.AddComponent<MapCameraScript> ().bus = bus;
		effect = Place (0, 0);
		effect.AddComponent<PointMovement> ();
	}

	static GameObject Station (float x, float z)
	{
		var station = Place (x, z);
		station.AddComponent<Collider> ();
		station.AddComponent<ParticleSystem> ();
		var arrived = station.AddComponent<BusArrived> ();
		arrived.camera2 = new GameObject ();
		// The stop's camera starts off; its marker starts on.
		arrived.camera2.SetActive (false);
		arrived.stationmarker = new GameObject ();
		return station;
	}

	static GameObject Place (float x, float z)
	{
		var placed = new GameObject ();
		placed.transform.position = new Vector3 (x, 0, z);
		return placed;
	}

	static UIPanel Panel (float alpha)
	{
		var panel = Add<UIPanel> ();
		panel.alpha = alpha;
		// From 0 to 1, so PlayForward fades the panel in and PlayReverse fades it out.
		var tween = panel.gameObject.AddComponent<TweenAlpha> ();
		tween.from = 0;
		tween.to = 1;
		return panel;
	}

	/// <summary>
	/// Each component gets a fresh object, which the GameObject constructor adds to Engine.scene.
	/// </summary>
	static T Add<T> () where T : Component, new () { return new GameObject ().AddComponent<T> (); }
}
