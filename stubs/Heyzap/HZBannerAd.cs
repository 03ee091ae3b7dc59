// Stand-in for Heyzap (Heyzap ads SDK): HZBannerAd. Showing prints a line with the position; hiding does nothing.
using UnityEngine;

namespace Heyzap
{
	public class HZBannerAd
	{
		public static void ShowWithOptions(HZBannerShowOptions options)
		{
			Debug.Log("Heyzap: banner ad shown at " + options.Position);
		}

		public static void Hide()
		{
		}
	}
}
