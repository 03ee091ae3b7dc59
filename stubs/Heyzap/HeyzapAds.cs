// Stand-in for Heyzap (Heyzap ads SDK): HeyzapAds. Starting does nothing; there is no remote data.
using UnityEngine;

namespace Heyzap
{
	public class HeyzapAds
	{
		public static void Start(string publisherId, int options)
		{
		}

		public static string GetRemoteData()
		{
			return "";
		}

		public static void ShowMediationTestSuite()
		{
			Debug.Log("Heyzap: mediation test suite shown");
		}
	}
}
