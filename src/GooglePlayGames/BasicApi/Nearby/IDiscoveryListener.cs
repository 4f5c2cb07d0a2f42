/*
 * Receives notices as nearby endpoints are found or lost; a loss reports only the endpoint ID.
 */
namespace GooglePlayGames.BasicApi.Nearby {
    public interface IDiscoveryListener {
        void OnEndpointFound(EndpointDetails discoveredEndpoint);
        void OnEndpointLost(string lostEndpointId);
    }
}
