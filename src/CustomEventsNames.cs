/*
 * String constants used by CustomAnalyticsManager to build events: event names, parameter keys and
 * a set of label values. These strings are what the analytics service receives, so renaming a
 * value splits its data between the old and new string.
 */
using UnityEngine;

/// <summary>
/// Code refers to these through the constant names, so only the string values reach analytics.
/// </summary>
public class CustomEventsNames 
{
    public const string SkinUnlocked = "Skin Unlocked";
    public const string DeadPlayer = "Dead Player";
    public const string GameOver = "Game Over";
    public const string CheckpointReched = "Checkpoint Reached";
    public const string BuffSelected = "Buff Selected";
    public const string SkinCombinationSelected = "Skin Combination Selected";
    public const string VideoWatched = "Video Watched";
    public const string VideoSkipped = "Video Skipped";
}

/// <summary>
/// A key only needs to be unique within one event. That is why DPLifeTime and ChLifeTime, and
/// DPLifeCoins and ChCoins, hold the same strings while belonging to different events.
/// </summary>
public class CustomEventsKeys
{
    //SKIN RELATED

        //SKIN UNLOCKED
    public const string SkinId = "Skin Id";
    public const string BoughtSkinType = "Skin Type";

        //PLAYER RELATED
    public const string TotalCoins = "Total Coins";

        //DEAD PLAYER
    public const string DPLifeTime = "Life Time";
    public const string DPLifeCoins = "Life Coins";
    public const string DPStartingHeight = "Starting Height";
    public const string DPEndHeight = "End Height";
    public const string DPDeadlyPattern = "Deadly Pattern";
    public const string DPPatterns = "Number of Patterns";

        //GAME OVER
    public const string GOFinalTime = "Final Time";
    public const string GOFinalCoins = "Final Coins";
    /// <summary>
    /// This value is written without a space, and that exact string is what the service records.
    /// </summary>
    public const string GOFinalHeight = "FinalHeight";
    public const string GOCheckpointCount = "Checkpoint Count";
    public const string GOFinalExp = "Final Exp";
    public const string GOUsedLives = "Used Lives";

        //CHECVKPOINT REACHED
    public const string ChId = "Chekpoint Id";
    public const string ChLifeTime = "Life Time";
    public const string ChCoins = "Life Coins";
    public const string ChAbsoluteCoins = "Absolute Coins";
    public const string ChHeight = "Height";
    public const string ChExp = "Experience"; 

    //BUFF RELTAED

        //BUFF SELECTED
    public const string BuffId = "Selected Buff Id";
    public const string BuffRank = "Selected Buff Rank";
    public const string RejectedBuff1Id = "Rejected Buff 1 Id";
    public const string RejectedBuff1Rank = "Rejected Buff 1 Rank";
    public const string RejectedBuff2Id = "Rejected Buff 2 Id";
    public const string RejectedBuff2Rank = "Rejected Buff 2 Rank";

    //SKIN CUSTOMIZATION SCENE

        //SKIN SELECTED COMBINATION
    public const string BallSkinId = "Ball Skin Id";
    public const string TrailSkinId = "Trail Skin Id";
    public const string SparksSkinId = "Sparks Skin Id";
    public const string ColorThemeId = "Color Theme Id";

    //AD RELATED

        //VIDEO WATCHED
    public const string VideoType = "Video Type";
    public const string VideoStatus = "Video Status";
    public const string TotalLifes = "Total Lifes";
    public const string VideoRewardQuantity = "Video Reward";
    /// <summary>
    /// Shared by the VideoWatched and VideoSkipped events, so both report checkpoints under one
    /// key.
    /// </summary>
    public const string CheckpointId = "Checkpoint Id";

        //VIDEO SKIPPED
    public const string skipped = "Skipped";
    public const string Lives = "Lives";
    public const string stageTime = "Stage Time";


}

/// <summary>
/// Label strings for skin types and for video and buff categories. SkinIdPrefix ends with a space,
/// so prepending it to an id of 7 gives "sId 7".
/// </summary>
public class CustomEventsValues
{
    //SKIN RELATED

        //SKIN UNLOCKED
    public const string SkinIdPrefix = "sId ";

    public const string BoughtBallSkinType = "Ball";
    public const string BoughtTrailSknType = "Trail";
    public const string BoughtSparksSkinType = "Sparks";

    //AD RELATED

        //VIDEO TYPE
    public const string Buff_Coins = "Coins";
    public const string Buff_CoinPicker = "CoinPicker";
    public const string Buff_Ghost = "Ghost";
    public const string Buff_ForceField = "Force Field";
    public const string Buff_BarsByTime = "Bars By Time";
    public const string Buff_BarsByCoins = "Bars By Coins";
    /// <summary>
    /// These last three name where a video was offered, as distinct from the buff labels above.
    /// </summary>
    public const string VideoType_GameScene = "Game Scene";
    public const string VideoType_BuffSelection = "Buff Selection";
    public const string VideoType_SkinChange = "Skin Change";
}
