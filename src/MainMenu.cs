/*
 * Drives the menu flow from the main menu to bus selection to level selection, and then loads a
 * level scene. Each frame, Update redraws the bus carousel: the arrows, the SELECT/UNLOCK label,
 * the price and the level lock icons, all read from PlayerPrefs. The button handlers only move the
 * counter, spend experience points or write unlock flags, so their effect appears on the next
 * Update. SelectBusButton branches on the label text that Update wrote, so that text always
 * reflects the bus shown in the previous frame. The confirmed bus index is left in the static
 * colorselect.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public UIPanel mainmenupanel;
	public UIPanel selectbuspanel;
	public UIPanel selectlevelpanel;
	public UIPanel loadingscreenpanel;
	public UIPanel quitgamepanel;
	/// <summary>
	/// Bus models for the carousel; only the one at counter is active. Start indexes entries 0 to
	/// 4, so the array needs at least five.
	/// </summary>
	public GameObject[] buses;
	public UISprite nextbussprite;  
	public UISprite previousbussprite;
	/// <summary>
	/// Lock overlays for level buttons 2 to 10. Update hides each one once its LevelN flag is 1,
	/// and nothing here shows them again.
	/// </summary>
	public UISprite lock2;
	public UISprite lock3;
	public UISprite lock4;
	public UISprite lock5;
	public UISprite lock6;
	public UISprite lock7;
	public UISprite lock8;
	public UISprite lock9;
	public UISprite lock10;
	public UILabel selectlabel;
	public UILabel xplabel;
	public UILabel experiencepointslabel;

	/// <summary>
	/// Index (0 to 4) of the bus last confirmed in SelectBusButton; being static, it outlives this
	/// menu object.
	/// </summary>
	public static int colorselect;

	private bool movetopoint2;
	private bool movetopoint1;
	/// <summary>
	/// Index of the bus in the carousel. Index 1 maps to the bus2 key, and so on up to index 4 and
	/// bus5.
	/// </summary>
	private int counter;
	/// <summary>
	/// Scratch copy of the stored balance, reloaded before each purchase check.
	/// </summary>
	private int experiencepoints; 
	/// <summary>
	/// Set when an unlock fails for lack of points, and cleared whenever the carousel moves.
	/// </summary>
	private bool earnmorexp;

	void Start()
	{
		// Hides the first five models and then shows bus 0, so it is the only one of them visible
		// at start.
		for (int i=0 ; i < 5; i++) 
		{
				buses[i].SetActive (false);

		}
		counter = 0;
		buses [counter].SetActive (true);
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			// Escape fades in the quit confirmation panel, which the yes and no handlers below act
			// on.
			quitgamepanel.GetComponent<TweenAlpha> ().PlayForward ();
		}

		// The balance is re-read every frame, so a purchase shows at once. A missing key reads as
		// 0.
		experiencepointslabel.text =	PlayerPrefs.GetInt ("ExperiencePoints").ToString();

		// Each index sets arrow visibility, the label and the price. For example, counter 2 with
		// bus3 unset shows both arrows, UNLOCK and the 10,000 price; after a purchase sets bus3 to
		// 1, the label becomes SELECT on the next frame.
		if (counter == 4) 
		{
			nextbussprite.alpha = 0;
			previousbussprite.alpha = 1;
			if (PlayerPrefs.GetInt ("bus5") == 1) 
			{
				selectlabel.text = "SELECT";
			} 
			else 
			{
				selectlabel.text = "UNLOCK";
			}
			xplabel.text = "Unlock for 50,000 Experience Points";
		}
		if (counter == 3)
		{
			nextbussprite.alpha = 1;
			previousbussprite.alpha = 1;
			if (PlayerPrefs.GetInt ("bus4") == 1) 
			{
				selectlabel.text = "SELECT";
			} 
			else 
			{
				selectlabel.text = "UNLOCK";
			}
			xplabel.text = "Unlock for 20,000 Experience Points";
		}
		if (counter == 2)
		{
			nextbussprite.alpha = 1;
			previousbussprite.alpha = 1;
			if (PlayerPrefs.GetInt ("bus3") == 1) 
			{
				selectlabel.text = "SELECT";
			} 
			else 
			{
				selectlabel.text = "UNLOCK";
			}
			xplabel.text = "Unlock for 10,000 Experience Points";
		}
		if (counter == 1)
		{
			nextbussprite.alpha = 1;
			previousbussprite.alpha = 1;
			if (PlayerPrefs.GetInt ("bus2") == 1) 
			{
				selectlabel.text = "SELECT";
			} 
			else 
			{
				selectlabel.text = "UNLOCK";
			}
			xplabel.text = "Unlock for 5,000 Experience Points";
		}
		// Bus 0 has no unlock key, so it always shows SELECT with no price text.
		if (counter == 0)
		{
			nextbussprite.alpha = 1;
			previousbussprite.alpha = 0;
			selectlabel.text = "SELECT";
			xplabel.text = string.Empty;
		}
		// The warning from SelectBusButton stays over the price until the bus is unlocked or another
		// bus is shown.
		if (earnmorexp && selectlabel.text == "UNLOCK")
		{
			xplabel.text = "Earn more XP to Unlock this bus";
		}




		// Unlocked levels hide their lock sprite. Level 1 has no lock, since SelectLevel1 loads
		// without a check.
		if (PlayerPrefs.GetInt("Level2") == 1)
		{
			lock2.alpha = 0;
		}

		if (PlayerPrefs.GetInt("Level3") == 1)
		{
			lock3.alpha = 0;
		}

		if (PlayerPrefs.GetInt("Level4") == 1)
		{
			lock4.alpha = 0;
		}

		if (PlayerPrefs.GetInt("Level5") == 1)
		{
			lock5.alpha = 0;
		}

		if (PlayerPrefs.GetInt("Level6") == 1)
		{
			lock6.alpha = 0;
		}

		if (PlayerPrefs.GetInt("Level7") == 1)
		{
			lock7.alpha = 0;
		}

		if (PlayerPrefs.GetInt("Level8") == 1)
		{
			lock8.alpha = 0;
		}

		if (PlayerPrefs.GetInt("Level9") == 1)
		{
			lock9.alpha = 0;
		}

		if (PlayerPrefs.GetInt("Level10") == 1)
		{
			lock10.alpha = 0;
		}

	}


	/// <summary>
	/// Fades the main menu in and the bus panel out; PlayGameButton does the opposite.
	/// </summary>
	public void BackToMainMenuButton()
	{
		mainmenupanel.GetComponent <TweenAlpha> ().PlayForward();
		selectbuspanel.GetComponent <TweenAlpha> ().PlayReverse();
	}

	/// <summary>
	/// Returns from level selection to bus selection, keeping the carousel position.
	/// </summary>
	public void BackToBusSelection()
	{
		selectlevelpanel.GetComponent <TweenAlpha> ().PlayReverse ();
		selectbuspanel.GetComponent <TweenAlpha> ().PlayForward ();
	}


	public void PlayGameButton()
	{
		mainmenupanel.GetComponent <TweenAlpha> ().PlayReverse();
		selectbuspanel.GetComponent <TweenAlpha> ().PlayForward();
	}

	/// <summary>
	/// Opens the developer's listing on the store.
	/// </summary>
	public void MoreGamesButton()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}

	/// <summary>
	/// Opens the store page of another title.
	/// </summary>
	public void HelicopterGunStrikeAd()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.helicopter.gun.strike");
	}

	public void AgentBlackAD()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.agent.black.pandora.ops");
	}



	/// <summary>
	/// Opens this game's own store page so the player can rate it.
	/// </summary>
	public void RateUSButton()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.drive.mountain.tourist.bus");
	}

	/// <summary>
	/// Stores 0 under Inter and then quits the application.
	/// </summary>
	public void QuitGameYesButton()
	{
		PlayerPrefs.SetInt ("Inter", 0);
		Application.Quit ();
	}

	/// <summary>
	/// Fades the quit confirmation out and leaves the menu as it was.
	/// </summary>
	public void QuitGameNoButton()
	{
		quitgamepanel.GetComponent <TweenAlpha> ().PlayReverse ();
	}


	/// <summary>
	/// Swaps the active model to the next index and clears the shortfall warning so the price shows
	/// again.
	/// </summary>
	public void NextBusButton()
	{
		earnmorexp = false;
		buses [counter].SetActive (false);
		counter++;
		buses [counter].SetActive (true);
	}

	/// <summary>
	/// Same as NextBusButton, but steps one index back.
	/// </summary>
	public void PreviousBusButton()
	{
		earnmorexp = false;
		buses [counter].SetActive (false);
		counter--;
		buses [counter].SetActive (true);
	}




	/// <summary>
	/// Acts on the shown bus according to the label Update wrote: SELECT stores its index and opens
	/// level selection, and UNLOCK tries to buy it. For example, counter 3 with 25,000 points
	/// leaves 5,000 and sets bus4 to 1. The label stays UNLOCK for the rest of this call, so the
	/// same press does not also select; the next frame shows SELECT. With 15,000 points, the
	/// balance is kept and the warning appears.
	/// </summary>
	public void SelectBusButton()
	{
		// Bus 0 is free, so no label check is needed.
		if (counter == 0)
		{
			colorselect = 0;
			selectlevelpanel.GetComponent <TweenAlpha> ().PlayForward();
			selectbuspanel.GetComponent <TweenAlpha> ().PlayReverse();
		}

		if (counter == 1 && selectlabel.text == "UNLOCK") 
		{
			// The balance is read fresh from PlayerPrefs, and both the deduction and the unlock
			// flag are written back.
			experiencepoints = PlayerPrefs.GetInt ("ExperiencePoints");
			if (experiencepoints >= 5000) 
			{
				experiencepoints -= 5000;
				PlayerPrefs.SetInt ("ExperiencePoints",experiencepoints);
				PlayerPrefs.SetInt ("bus2",1);
			}  
			else 
			{
				xplabel.text = "Earn more XP to Unlock this bus";
				earnmorexp = true;
			}
		} 
		else if (counter == 1 && selectlabel.text == "SELECT")
		{
			colorselect = 1;
			selectlevelpanel.GetComponent <TweenAlpha> ().PlayForward();
			selectbuspanel.GetComponent <TweenAlpha> ().PlayReverse();
		}
		if (counter == 2 && selectlabel.text == "UNLOCK") 
		{
			experiencepoints = PlayerPrefs.GetInt ("ExperiencePoints");
			if (experiencepoints >= 10000) 
			{
				experiencepoints -= 10000;
				PlayerPrefs.SetInt ("ExperiencePoints",experiencepoints);
				PlayerPrefs.SetInt ("bus3",1);
			} 
			else 
			{
				xplabel.text = "Earn more XP to Unlock this bus";
				earnmorexp = true;
			}
		} 
		else if (counter == 2 && selectlabel.text == "SELECT")
		{
			colorselect = 2;
			selectlevelpanel.GetComponent <TweenAlpha> ().PlayForward();
			selectbuspanel.GetComponent <TweenAlpha> ().PlayReverse();
		}

		if (counter == 3 && selectlabel.text == "UNLOCK") 
		{
			experiencepoints = PlayerPrefs.GetInt ("ExperiencePoints");
			if (experiencepoints >= 20000) 
			{
				experiencepoints -= 20000;
				PlayerPrefs.SetInt ("ExperiencePoints",experiencepoints);
				PlayerPrefs.SetInt ("bus4",1);
			}  
			else 
			{
				xplabel.text = "Earn more XP to Unlock this bus";
				earnmorexp = true;
			}
		} 
		else if (counter == 3 && selectlabel.text == "SELECT")
		{
			colorselect = 3;
			selectlevelpanel.GetComponent <TweenAlpha> ().PlayForward();
			selectbuspanel.GetComponent <TweenAlpha> ().PlayReverse();
		}


		if (counter == 4 && selectlabel.text == "UNLOCK") 
		{
			experiencepoints = PlayerPrefs.GetInt ("ExperiencePoints");
			if (experiencepoints >= 50000) 
			{
				experiencepoints -= 50000;
				PlayerPrefs.SetInt ("ExperiencePoints",experiencepoints);
				PlayerPrefs.SetInt ("bus5",1);
			}  
			else 
			{
				xplabel.text = "Earn more XP to Unlock this bus";
				earnmorexp = true;
			}
		} 
		else if (counter == 4 && selectlabel.text == "SELECT")
		{
			colorselect = 4;
			selectlevelpanel.GetComponent <TweenAlpha> ().PlayForward();
			selectbuspanel.GetComponent <TweenAlpha> ().PlayReverse();
		}
	}

	/// <summary>
	/// Level 1 is always open. Calls the ad wrapper's showAd and then loadAd, fades the level
	/// panel, shows the loading screen and loads build index 2.
	/// </summary>
	public void SelectLevel1()
	{

		StartApp.StartAppWrapper.showAd();
		StartApp.StartAppWrapper.loadAd();

		selectlevelpanel.GetComponent <TweenAlpha> ().PlayReverse();
		loadingscreenpanel.alpha = 1;
		Application.LoadLevel (2);
		
	}
	/// <summary>
	/// Level N loads build index N+1 only if its LevelN flag is 1; otherwise the press does
	/// nothing. For example, SelectLevel7 needs Level7 and loads scene 8.
	/// </summary>
	public void SelectLevel2()
	{
		if (PlayerPrefs.GetInt ("Level2") == 1) 
		{

			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();

			selectlevelpanel.GetComponent <TweenAlpha> ().PlayReverse();
			loadingscreenpanel.alpha = 1;
			Application.LoadLevel (3);
		}
	}
	public void SelectLevel3()
	{
		if (PlayerPrefs.GetInt ("Level3") == 1) 
		{

			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();

			selectlevelpanel.GetComponent <TweenAlpha> ().PlayReverse();
			loadingscreenpanel.alpha = 1;
			Application.LoadLevel (4);
		}
	}
	public void SelectLevel4()
	{
		if (PlayerPrefs.GetInt ("Level4") == 1) 
		{

			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();

			selectlevelpanel.GetComponent <TweenAlpha> ().PlayReverse();
			loadingscreenpanel.alpha = 1;
			Application.LoadLevel (5);
		}
	}
	public void SelectLevel5()
	{
		if (PlayerPrefs.GetInt ("Level5") == 1) 
		{

			StartApp.StartAppWrapper.showAd ();
			StartApp.StartAppWrapper.loadAd ();


			selectlevelpanel.GetComponent <TweenAlpha> ().PlayReverse();
			loadingscreenpanel.alpha = 1;
			Application.LoadLevel (6);
		}
	}
	public void SelectLevel6()
	{
		if (PlayerPrefs.GetInt ("Level6") == 1) 
		{

			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();

			selectlevelpanel.GetComponent <TweenAlpha> ().PlayReverse();
			loadingscreenpanel.alpha = 1;
			Application.LoadLevel (7);
		}
	}

	public void SelectLevel7()
	{
		if (PlayerPrefs.GetInt ("Level7") == 1) 
		{

			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();

			selectlevelpanel.GetComponent <TweenAlpha> ().PlayReverse();
			loadingscreenpanel.alpha = 1;
			Application.LoadLevel (8);
		}
	}
	public void SelectLevel8()
	{
		if (PlayerPrefs.GetInt ("Level8") == 1) 
		{

			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();

			selectlevelpanel.GetComponent <TweenAlpha> ().PlayReverse();
			loadingscreenpanel.alpha = 1;
			Application.LoadLevel (9);
		}
	}
	public void SelectLevel9()
	{
		if (PlayerPrefs.GetInt ("Level9") == 1) 
		{

			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();

			selectlevelpanel.GetComponent <TweenAlpha> ().PlayReverse();
			loadingscreenpanel.alpha = 1;
			Application.LoadLevel (10);
		}
	}
	public void SelectLevel10()
	{
		if (PlayerPrefs.GetInt ("Level10") == 1) 
		{

			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();

			selectlevelpanel.GetComponent <TweenAlpha> ().PlayReverse();
			loadingscreenpanel.alpha = 1;
			Application.LoadLevel (11);
		}
	}

}
