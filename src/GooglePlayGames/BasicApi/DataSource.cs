/*
 * Chooses whether a fetch may use cached data or must read from the network.
 */
namespace GooglePlayGames.BasicApi {
	public enum DataSource : int {
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly = 1,
	}
}
