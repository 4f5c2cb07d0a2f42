// Stand-in for the rewarded-ads service (UnityEngine.Advertisements): shows no video; it answers each Show
// through the callback with the answer the host set (Finished unless told Skipped or Failed) and is not
// ready when the host says so.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult hostAnswer = ShowResult.Finished;
        public static bool hostReady = true;

        public static bool isShowing { get; private set; }

        public static bool IsReady(string placementId = null) => hostReady;

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            EngineHost.Output("[ads] " + (placementId ?? "video") + " -> " + hostAnswer);
            isShowing = true;
            try { options?.resultCallback?.Invoke(hostAnswer); }
            finally { isShowing = false; }
        }
    }
}
