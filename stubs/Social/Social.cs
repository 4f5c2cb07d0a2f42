// Stand-in for the platform leaderboard (UnityEngine.Social): prints each score and board it receives and
// answers the callback with success.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            EngineHost.Output("[leaderboard] " + board + ": " + score);
            callback?.Invoke(true);
        }
    }
}
