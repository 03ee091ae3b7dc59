// Stand-in for GooglePlayGames (Google Play Games plugin): PlayGamesPlatform. Sign-in goes through
// UnityEngine.Social, which answers not signed in; showing a leaderboard prints its id.
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get { return instance; }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
		}

		public static PlayGamesPlatform Activate()
		{
			return instance;
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Debug.Log("Google Play Games: leaderboard " + leaderboardId + " shown");
		}
	}
}
