using UnityEngine;

/// <summary>
/// Game-wide counters. ExperiencePoints is the saved value the main menu shows and spends.
/// </summary>
public static class General {

	public static int passengersonboard;
	public static int passengercounters;

	public static int ExperiencePoints {
		get { return PlayerPrefs.GetInt ("ExperiencePoints"); }
		set { PlayerPrefs.SetInt ("ExperiencePoints", value); }
	}
}
