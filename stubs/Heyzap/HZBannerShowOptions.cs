// Stand-in for Heyzap (Heyzap ads SDK): HZBannerShowOptions, where a banner goes ("top" or "bottom").
namespace Heyzap
{
	public class HZBannerShowOptions
	{
		public string Position { get; set; }
	}
}
