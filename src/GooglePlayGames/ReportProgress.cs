/*
 * Signature for reporting numeric progress on an ID, answering through a bool callback.
 */
namespace GooglePlayGames {
    internal delegate void ReportProgress(string id, double progress, global::System.Action<bool> callback);
}
