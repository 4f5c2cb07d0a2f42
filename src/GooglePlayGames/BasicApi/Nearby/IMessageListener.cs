/*
 * Receives nearby messages as raw bytes with a reliability flag, plus notices when a remote
 * endpoint disconnects.
 */
namespace GooglePlayGames.BasicApi.Nearby {
    public interface IMessageListener {
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
