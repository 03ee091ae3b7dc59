// Stand-in for Heyzap (Heyzap ads SDK): HZInterstitialAd. Always available; showing prints a line.
using UnityEngine;

namespace Heyzap
{
	public class HZInterstitialAd
	{
		public static bool IsAvailable()
		{
			return true;
		}

		public static void Show()
		{
			Debug.Log("Heyzap: interstitial ad shown");
		}
	}
}
