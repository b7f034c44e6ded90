// Stand-in for the Android ad plugin that AdmobInterstitial reaches through AndroidJavaObject: there
// is no ad network here, so an interstitial is ready as soon as it is asked for.
using System;

namespace com.example.googleplayplugin
{
	public class playads
	{
		public static int displayed;
		bool loaded;

		public void playintads (string unitId) { loaded = true; }
		public bool isInterstitialLoaded () { return loaded; }

		public void displayInterstitial ()
		{
			loaded = false;
			displayed++;
			Console.WriteLine ("interstitial ad shown");
		}
	}
}
