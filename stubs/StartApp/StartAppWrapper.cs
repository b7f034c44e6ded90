// Stand-in for the StartApp ad SDK: there is no ad network here, so each call is printed and counted.
using System;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static int shown, loaded;

		public static void showAd () { shown++; Console.WriteLine ("StartApp ad shown"); }
		public static void loadAd () { loaded++; Console.WriteLine ("StartApp ad loaded"); }
	}
}
