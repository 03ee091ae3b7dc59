// Stand-in for Heyzap (Heyzap ads SDK): HZIncentivizedAd. A rewarded ad is always available, and showing
// it reports "incentivized_result_complete" to the display listener at once.
using UnityEngine;

namespace Heyzap
{
	public class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		static AdDisplayListener listener;

		public static void Fetch()
		{
		}

		public static bool IsAvailable()
		{
			return true;
		}

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Show()
		{
			Debug.Log("Heyzap: rewarded ad shown");
			if (listener != null)
			{
				listener("incentivized_result_complete", "default");
			}
		}
	}
}
