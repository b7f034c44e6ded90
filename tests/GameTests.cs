/*
 * Drives the menu and the first level through Scenes and judges the game's scripts only by panel
 * alphas, labels, PlayerPrefs, static counters and what is left in Engine.scene. xUnit builds a
 * new instance for each test, so the constructor resets the engine, the prefs, the counters and
 * colorselect, and loads scene 1 every time. Waits of 1.1 seconds, 55 frames, give a one-second
 * alpha tween room to land exactly on its end value.
 */
using System;
using System.IO;
using StartApp;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the stand-ins keep static state.
public class GameTests
{
	MainMenu menu;

	public GameTests ()
	{
		// Engine.time is not reset, so it keeps growing across tests; Destroy times are stored
		// against it and still compare correctly.
		Engine.Reset ();
		General.passengersonboard = General.passengercounters = MainMenu.colorselect = 0;
		StartAppWrapper.shown = StartAppWrapper.loaded = com.example.googleplayplugin.playads.displayed = 0;
		Scenes.Load (1);
		menu = Scenes.menu;
	}

	[Fact]
	public void MenuButtonsFadeThePanels ()
	{
		Scenes.Click ("PlayGameButton");
		Scenes.Wait (1.1f);
		Assert.Equal ((0f, 1f), (menu.mainmenupanel.alpha, menu.selectbuspanel.alpha));
		Scenes.Click ("BackToMainMenuButton");
		Scenes.Wait (1.1f);
		Assert.Equal ((1f, 0f), (menu.mainmenupanel.alpha, menu.selectbuspanel.alpha));
		Scenes.Click ("PlayGameButton");
		Scenes.Click ("SelectBusButton");
		Scenes.Wait (1.1f);
		Assert.Equal ((0f, 1f), (menu.selectbuspanel.alpha, menu.selectlevelpanel.alpha));
		Scenes.Click ("BackToBusSelection");
		Scenes.Wait (1.1f);
		Assert.Equal ((1f, 0f), (menu.selectbuspanel.alpha, menu.selectlevelpanel.alpha));
	}

	[Fact]
	public void EscapeAsksBeforeQuitting ()
	{
		// The press is seen in the first frame of the wait, then cleared.
		Engine.Press (KeyCode.Escape);
		Scenes.Wait (1.1f);
		Assert.Equal (1f, menu.quitgamepanel.alpha);
		Scenes.Click ("QuitGameNoButton");
		Scenes.Wait (1.1f);
		Assert.Equal (0f, menu.quitgamepanel.alpha);
		Assert.False (Application.quit);
		PlayerPrefs.SetInt ("Inter", 3);
		Scenes.Click ("QuitGameYesButton");
		// The yes button is expected to zero the Inter pref as well as quit.
		Assert.Equal (0, PlayerPrefs.GetInt ("Inter"));
		Assert.True (Application.quit);
	}

	[Fact]
	public void ArrowsBrowseOneBusAtATime ()
	{
		Scenes.Click ("NextBusButton");
		Scenes.Frame ();
		// The extra frame runs every Update once more before the preview, labels and arrows are
		// read.
		Assert.Equal (new [] { false, true, false, false, false }, Array.ConvertAll (menu.buses, b => b.activeSelf));
		Assert.Equal (("UNLOCK", "Unlock for 5,000 Experience Points", 1f), (menu.selectlabel.text, menu.xplabel.text, menu.previousbussprite.alpha));
		// From the second bus, four presses would go past the fifth; the test relies on Click
		// dropping the press made while the next arrow is hidden.
		for (int i = 0; i < 4; i++) Scenes.Click ("NextBusButton");
		Scenes.Frame ();
		Assert.True (menu.buses [4].activeSelf);
		Assert.Equal (("Unlock for 50,000 Experience Points", 0f), (menu.xplabel.text, menu.nextbussprite.alpha));
		for (int i = 0; i < 4; i++) Scenes.Click ("PreviousBusButton");
		Scenes.Frame ();
		Assert.Equal (new [] { true, false, false, false, false }, Array.ConvertAll (menu.buses, b => b.activeSelf));
		Assert.Equal (("SELECT", "", 0f), (menu.selectlabel.text, menu.xplabel.text, menu.previousbussprite.alpha));
	}

	[Fact]
	public void UnlockingABusSpendsItsPrice ()
	{
		Scenes.Click ("NextBusButton");
		// The second bus costs 5,000: 4,999 is one short, and 6,000 leaves 1,000 after unlocking,
		// stored under bus2.
		PlayerPrefs.SetInt ("ExperiencePoints", 4999);
		Scenes.Click ("SelectBusButton");
		Scenes.Frame ();
		Assert.Equal ((4999, 0, "Earn more XP to Unlock this bus"), (PlayerPrefs.GetInt ("ExperiencePoints"), PlayerPrefs.GetInt ("bus2"), menu.xplabel.text));
		PlayerPrefs.SetInt ("ExperiencePoints", 6000);
		Scenes.Click ("SelectBusButton");
		Assert.Equal ((1000, 1), (PlayerPrefs.GetInt ("ExperiencePoints"), PlayerPrefs.GetInt ("bus2")));
		Scenes.Frame ();
		Assert.Equal (("SELECT", "Unlock for 5,000 Experience Points"), (menu.selectlabel.text, menu.xplabel.text));
	}

	[Fact]
	public void SelectingAnUnlockedBusChoosesIt ()
	{
		// Prefs keys count buses from 1, so bus3 is the preview at index 2, which two presses
		// reach.
		PlayerPrefs.SetInt ("bus3", 1);
		Scenes.Click ("NextBusButton");
		Scenes.Click ("NextBusButton");
		Scenes.Click ("SelectBusButton");
		Scenes.Wait (1.1f);
		Assert.Equal (2, MainMenu.colorselect);
		Assert.Equal (1f, menu.selectlevelpanel.alpha);
	}

	[Fact]
	public void LevelsLoadOnlyOnceUnlocked ()
	{
		PlayerPrefs.SetInt ("Level3", 1);
		Scenes.Click ("SelectLevel2");
		// Level 2 is refused: scene 1 stays loaded, no ad shows and its lock stays visible; Level
		// 3 then loads scene 4, a level's number plus one.
		Assert.Equal ((1, 0, 1f, 0f), (Application.loadedLevel, StartAppWrapper.shown, menu.lock2.alpha, menu.lock3.alpha));
		Scenes.Click ("SelectLevel3");
		Assert.Equal (4, Application.loadedLevel);
		Scenes.Load (1);
		// The old menu objects left with the reload, so the new one is read.
		menu = Scenes.menu;
		Scenes.Click ("SelectLevel1");
		// Level 1 loads scene 2; together with Level 3 that makes two StartApp ads shown and
		// loaded.
		Assert.Equal ((2, 2, 2, 1f), (Application.loadedLevel, StartAppWrapper.shown, StartAppWrapper.loaded, menu.loadingscreenpanel.alpha));
	}

	[Fact]
	public void StoreLinksOpenTheirAddresses ()
	{
		TextWriter console = Console.Out, output = new StringWriter ();
		// OpenURL only prints, so the addresses are caught from the console.
		Console.SetOut (output);
		foreach (var button in new [] { "MoreGamesButton", "HelicopterGunStrikeAd", "AgentBlackAD", "RateUSButton" }) Scenes.Click (button);
		Console.SetOut (console);
		foreach (var id in new [] { "developer?id=Sample+Studio", "id=com.samplestudio.helicopter.gun.strike", "id=com.samplestudio.agent.black.pandora.ops", "id=com.samplestudio.drive.mountain.tourist.bus" })
			Assert.Contains ("open https://play.google.com/store/apps/" + (id.StartsWith ("id") ? "details?" : "") + id, output.ToString ());
	}

	[Fact]
	public void InterstitialIsDisplayedOnceWhenReady ()
	{
		// Fifty frames; one display is expected and the flag cleared.
		Scenes.Wait (1);
		Assert.Equal (1, com.example.googleplayplugin.playads.displayed);
		Assert.False (Engine.scene.Find (o => o.GetComponent<AdmobInterstitial> () != null).GetComponent<AdmobInterstitial> ().showInterstitial);
	}

	[Fact]
	public void BusArrivesOnlyAsAVehicle ()
	{
		Scenes.Load (2);
		var station = Scenes.start.GetComponent<BusArrived> ();
		// An untagged collider on the stop is within reach and triggers OnTriggerEnter, but only
		// the Vehicle tag counts.
		new GameObject ().AddComponent<Collider> ().transform.position = Scenes.start.transform.position;
		Scenes.Frame ();
		Assert.False (station.isArrived || station.camera2.activeSelf);
		Scenes.bus.transform.position = Scenes.start.transform.position;
		Scenes.Frame ();
		Assert.True (station.isArrived && station.camera2.activeSelf);
	}

	[Fact]
	public void PassengerBoardsAndIsDroppedOffForXP ()
	{
		Scenes.Load (2);
		var passenger = Scenes.passenger;
		var ai = passenger.GetComponent<PassengerAI> ();
		// On the start stop the bus triggers arrival; the passenger then walks in from x 3.
		Scenes.bus.transform.position = new Vector3 (0, 0, 20);
		Scenes.Wait (1);
		Assert.True (passenger.transform.position.x < 2.5f && !ai.onboard && passenger.GetComponent<Animator> ().GetBool ("Walk"));
		Scenes.Wait (2);
		var start = Scenes.start.GetComponent<BusArrived> ();
		Assert.True (ai.onboard && !passenger.GetComponent<CapsuleCollider> ().enabled);
		Assert.False (start.camera2.activeSelf || start.stationmarker.activeSelf || Scenes.start.GetComponent<ParticleSystem> ().isPlaying);
		// While on board, the passenger is expected at the origin.
		Assert.Equal ((0f, 1), (passenger.transform.position.magnitude, General.passengersonboard));

		// 0.8 units short of the destination at z 100, inside the one-unit reach; 0.06 seconds is
		// three frames.
		Scenes.bus.transform.position = new Vector3 (0, 0, 99.2f);
		Scenes.Wait (0.06f);
		Assert.True ((passenger.transform.position - Scenes.bus.transform.position).magnitude < 0.1f);
		// One drop-off from zero XP gives 1,500.
		Assert.Equal ((0, 1, 1500), (General.passengersonboard, General.passengercounters, PlayerPrefs.GetInt ("ExperiencePoints")));
		var destination = Scenes.destination.GetComponent<BusArrived> ();
		Scenes.Wait (1);
		Assert.True (destination.camera2.activeSelf && destination.stationmarker.activeSelf);
		Scenes.Wait (1);
		Assert.False (destination.camera2.activeSelf || destination.stationmarker.activeSelf || Scenes.destination.GetComponent<ParticleSystem> ().isPlaying);
		Assert.Contains (passenger, Engine.scene);
		Scenes.Wait (1.1f);
		// Removed once its Destroy time passes, between 2 and 3.1 seconds after the drop-off.
		Assert.DoesNotContain (passenger, Engine.scene);

		Scenes.Load (1);
		Scenes.Frame ();
		// Back in the menu, the saved XP is expected on the label after one frame.
		Assert.Equal ("1500", Scenes.menu.experiencepointslabel.text);
	}

	[Fact]
	public void MinimapTakesTheBusHeadingOnly ()
	{
		Scenes.Load (2);
		Scenes.bus.transform.eulerAngles = new Vector3 (10, 45, 5);
		Scenes.Frame ();
		// The map keeps its 90-degree pitch and takes only the yaw of 45; the bus's tilt of 10 and
		// roll of 5 are dropped.
		Assert.Equal ("(90, 45, 0)", Scenes.map.transform.eulerAngles.ToString ());
	}

	[Fact]
	public void EffectDriftsForwardAndIsGone ()
	{
		Scenes.Load (2);
		// After 25 frames the effect is still present and past z 0.4; 7 frames later, at 0.64
		// seconds, it is gone.
		Scenes.Wait (0.5f);
		Assert.Contains (Scenes.effect, Engine.scene);
		Assert.True (Scenes.effect.transform.position.z > 0.4f);
		Scenes.Wait (0.14f);
		Assert.DoesNotContain (Scenes.effect, Engine.scene);
	}
}
