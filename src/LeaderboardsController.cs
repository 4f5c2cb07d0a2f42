using UnityEngine;

// posts scores to the game's leaderboards through the social platform
public static class LeaderboardsController
{
    public const string HeightLeaderboard = "leaderboard_height";

    public static void ReportScore(int score)
    {
        Social.ReportScore(score, HeightLeaderboard, OnScoreReported);
    }

    static void OnScoreReported(bool success)
    {
        if (!success)
        {
            Debug.LogWarning("Height score not reported to " + HeightLeaderboard);
        }
    }
}
