// Stand-in for Umeng (Umeng analytics SDK): Analytics. Every call does nothing.
namespace Umeng
{
	public class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
		}

		public static void SetLogEnabled(bool value)
		{
		}

		public static void onPause()
		{
		}

		public static void onResume()
		{
		}

		public static void onKillProcess()
		{
		}
	}
}
