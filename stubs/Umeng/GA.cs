// Stand-in for Umeng (Umeng game analytics): GA. Every call does nothing.
namespace Umeng
{
	public class GA
	{
		public static void StartLevel(string level)
		{
		}

		public static void FinishLevel(string level)
		{
		}
	}
}
