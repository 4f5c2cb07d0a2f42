/*
 * Gives the player's email, access token and ID token; email has both a synchronous form and a
 * callback form that carries a status code.
 */
namespace GooglePlayGames {
    internal interface TokenClient {
        string GetEmail();
        void GetEmail(global::System.Action<GooglePlayGames.BasicApi.CommonStatusCodes, string> callback);
        string GetAccessToken();
        void GetIdToken(string serverClientId, global::System.Action<string> idTokenCallback);
        void SetRationale(string rationale);
    }
}
