/*
 * Whether a read may use cached data or must go to the network.
 */
namespace GooglePlayGames.BasicApi {
	public enum DataSource
	{
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly = 1,
	}
}
