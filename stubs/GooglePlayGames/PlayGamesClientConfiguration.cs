// Stand-in for GooglePlayGames (Google Play Games plugin): PlayGamesClientConfiguration and its Builder.
// The configuration holds nothing.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames()
			{
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}
