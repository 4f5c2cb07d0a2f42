/*
 * Chooses whether a fetch may be answered from cache or must go to the network.
 */
namespace GooglePlayGames.BasicApi {
    public enum DataSource {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1,
    }
}
