// Stand-in for Heyzap (Heyzap ads SDK): HZVideoAd. Always available; showing prints a line.
using UnityEngine;

namespace Heyzap
{
	public class HZVideoAd
	{
		public static void Fetch()
		{
		}

		public static bool IsAvailable()
		{
			return true;
		}

		public static void Show()
		{
			Debug.Log("Heyzap: video ad shown");
		}
	}
}
