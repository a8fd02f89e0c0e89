// Stand-in for the Google Play Games plugin's client configuration (not its code): made with
// new PlayGamesClientConfiguration.Builder().Build() and handed to
// PlayGamesPlatform.InitializeInstance; it carries no settings here.
namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		private PlayGamesClientConfiguration()
		{
		}

		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}
