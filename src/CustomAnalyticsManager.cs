/*
 * Sends game telemetry as Unity Analytics custom events. Each reporting method copies its
 * arguments or DTO fields into a dictionary under key strings from CustomEventsKeys and posts it
 * under a name from CustomEventsNames. Any exception in that work is caught and logged with the
 * method name, so a failed report does not reach the caller. SendVideoData builds the video DTO
 * from enums and counts, and GetBuffType maps a buff to a small integer code. The class keeps no
 * state, so calls may come in any order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public static class CustomAnalyticsManager
{
    #region SkinRelated

    public static void SkinUnlocked(int skinId, int skinType)
    {
        try
        {
            string customEventName = CustomEventsNames.SkinUnlocked;

            // Dictionary.Add throws on a repeated key; the catch would then log the error and drop
            // the whole event rather than send part of it.
            var eventData = new Dictionary<string, object>();
            eventData.Add(CustomEventsKeys.SkinId, skinId);
            eventData.Add(CustomEventsKeys.BoughtSkinType, skinType);
            Analytics.CustomEvent(customEventName, eventData);
        }
        catch(System.Exception e)
        {
            // The message carries the method name so a lost event can be traced in the log;
            // nothing is retried.
            Debug.LogError("CustomAnalytticsManager.SkinUnlocked " + e.Message);
        }
    }

    #endregion

    #region PlayerRelated

    //Es el evento que caracteriza al jugador, está ligado a los tipos de patrones del jugador, a la morfología del personaje.
    public static void PlayerDead(DeadPlayerDTO deadPlayerDTO)
    {
        // One life is described by six values: its time, coins, the heights at its start and end,
        // the pattern that ended it, and a pattern count sent under the "Number of Patterns" key.
        try
        {
            string customEventName = CustomEventsNames.DeadPlayer;

            var eventData = new Dictionary<string, object>();
            eventData.Add(CustomEventsKeys.DPLifeTime, deadPlayerDTO.lifeTime);
            eventData.Add(CustomEventsKeys.DPLifeCoins, deadPlayerDTO.lifeCoins);
            eventData.Add(CustomEventsKeys.DPStartingHeight, deadPlayerDTO.startingHeight);
            eventData.Add(CustomEventsKeys.DPEndHeight, deadPlayerDTO.endHeight);
            eventData.Add(CustomEventsKeys.DPDeadlyPattern, deadPlayerDTO.deadlyPattern);
            eventData.Add(CustomEventsKeys.DPPatterns, deadPlayerDTO.patterns);
            Analytics.CustomEvent(customEventName, eventData);

        }
        catch (System.Exception e)
        {
            Debug.LogError("CustomAnalytticsManager.PlayerDead " + e.Message);
        }
    }

    /// <summary>
    /// Reports run totals: time, coins, height, experience, checkpoint count and lives used.
    /// </summary>
    public static void GameOver(GOverDTO gameOverDTO)
    {
        try
        {
            string customEventName = CustomEventsNames.GameOver;

            var eventData = new Dictionary<string, object>();
            eventData.Add(CustomEventsKeys.GOFinalTime, gameOverDTO.finalTime);
            eventData.Add(CustomEventsKeys.GOFinalCoins, gameOverDTO.finalCoins);
            eventData.Add(CustomEventsKeys.GOFinalHeight, gameOverDTO.finalHeight);
            eventData.Add(CustomEventsKeys.GOFinalExp, gameOverDTO.finalExp);
            eventData.Add(CustomEventsKeys.GOCheckpointCount, gameOverDTO.checkpointCount);
            eventData.Add(CustomEventsKeys.GOUsedLives, gameOverDTO.usedLives);

            Analytics.CustomEvent(customEventName, eventData);
        }
        catch(System.Exception e)
        {
            Debug.LogError("CustomAnalytticsManager.GameOver " + e.Message);
        }
    }

    /// <summary>
    /// The coins of the current life and the absolute coin total go under separate keys, so the two
    /// counts stay distinguishable.
    /// </summary>
    public static void CheckpointReached(CheckpointDTO CheckpointDTO)
    {
        try
        {
            string customEventName = CustomEventsNames.CheckpointReched;

            var eventData = new Dictionary<string, object>();
            eventData.Add(CustomEventsKeys.ChId, CheckpointDTO.checkpointId);
            eventData.Add(CustomEventsKeys.ChLifeTime, CheckpointDTO.time);
            eventData.Add(CustomEventsKeys.ChCoins, CheckpointDTO.lifeCoins);
            eventData.Add(CustomEventsKeys.ChAbsoluteCoins, CheckpointDTO.absoluteCoins);
            eventData.Add(CustomEventsKeys.ChHeight, CheckpointDTO.height);
            eventData.Add(CustomEventsKeys.ChExp, CheckpointDTO.exp);

            Analytics.CustomEvent(customEventName, eventData);
        }
        catch(System.Exception e)
        {
            Debug.LogError("CustomAnalytticsManager.CheckpointReached " + e.Message);
        }
    }
    #endregion

    #region BuffRelated

    /// <summary>
    /// Records the chosen buff with its rank, next to the two offered buffs that were rejected,
    /// each as an id and rank pair.
    /// </summary>
    public static void BuffSelected(BuffSelectedDTO buffSelecyedDTO)
    {
        try
        {
            string customEventName = CustomEventsNames.BuffSelected;

            var eventData = new Dictionary<string, object>();
            eventData.Add(CustomEventsKeys.BuffId, buffSelecyedDTO.buffId);
            eventData.Add(CustomEventsKeys.BuffRank, buffSelecyedDTO.buffRank);
            eventData.Add(CustomEventsKeys.RejectedBuff1Id, buffSelecyedDTO.rejectedBuff1Id);
            eventData.Add(CustomEventsKeys.RejectedBuff1Rank, buffSelecyedDTO.rejectedBuff1Rank);
            eventData.Add(CustomEventsKeys.RejectedBuff2Id, buffSelecyedDTO.rejectedBuff2Id);
            eventData.Add(CustomEventsKeys.RejectedBuff2Rank, buffSelecyedDTO.rejectedBuff2Rank);

            Analytics.CustomEvent(customEventName, eventData);
        }
        catch(System.Exception e)
        {
            Debug.LogError("CustomAnalytticsManager.BuffSelected " + e.Message);
        }
    }

    #endregion

    #region SkinCustomizationSceneRelate

    /// <summary>
    /// One event carries the whole cosmetic combination: ball, trail and sparks skin ids plus the
    /// color theme id.
    /// </summary>
    public static void SkinCombinationSelected(SkinCombinationSelectedDTO skinCombinationSelectedDTO)
    {
        try
        {
            string customEventName = CustomEventsNames.SkinCombinationSelected;

            var eventData = new Dictionary<string, object>();
            eventData.Add(CustomEventsKeys.BallSkinId, skinCombinationSelectedDTO.ballSkinId);
            eventData.Add(CustomEventsKeys.TrailSkinId, skinCombinationSelectedDTO.trailSkinId);
            eventData.Add(CustomEventsKeys.SparksSkinId, skinCombinationSelectedDTO.sparksSkinId);
            eventData.Add(CustomEventsKeys.ColorThemeId, skinCombinationSelectedDTO.colorThemeId);

            Analytics.CustomEvent(customEventName, eventData);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CustomAnalytticsManager.SkinCombinationSelected " + e.Message);
        }
    }

    #endregion

    #region AdRelated


    /// <summary>
    /// When called through SendVideoData, videoType and videoStatus hold the enums' int values, so
    /// the event carries numeric codes and not enum names.
    /// </summary>
    public static void VideoWatched(VideoWatchedDTO videoWatchedDTO)
    {
        try
        {
            string customEventName = CustomEventsNames.VideoWatched;

            var eventData = new Dictionary<string, object>();
            eventData.Add(CustomEventsKeys.VideoType, videoWatchedDTO.videoType);
            eventData.Add(CustomEventsKeys.VideoStatus, videoWatchedDTO.videoStatus);
            eventData.Add(CustomEventsKeys.TotalCoins, videoWatchedDTO.totalCoins);
            eventData.Add(CustomEventsKeys.TotalLifes, videoWatchedDTO.totalLifes);
            eventData.Add(CustomEventsKeys.VideoRewardQuantity, videoWatchedDTO.rewardQuantity);
            eventData.Add(CustomEventsKeys.CheckpointId, videoWatchedDTO.checkpointId);

            Analytics.CustomEvent(customEventName, eventData);
        }
        catch(System.Exception e)
        {
            Debug.LogError("CustomAnalytticsManager.VideoWatched" + e.Message);
        }
    }

    /// <summary>
    /// checkpointReached is stored under the same Checkpoint Id key that VideoWatched uses.
    /// </summary>
    public static void VideoSkipped(VideoSkippedDTO videoSkippedDTO)
    {
        try
        {
            string customEventName = CustomEventsNames.VideoSkipped;

            var eventData = new Dictionary<string, object>();
            eventData.Add(CustomEventsKeys.skipped, videoSkippedDTO.skipped);
            eventData.Add(CustomEventsKeys.CheckpointId, videoSkippedDTO.checkpointReached);
            eventData.Add(CustomEventsKeys.Lives, videoSkippedDTO.lives);
            eventData.Add(CustomEventsKeys.stageTime, videoSkippedDTO.stageTime);

            Analytics.CustomEvent(customEventName, eventData);
        }
        catch (System.Exception e)
        {
            Debug.LogError("CustomAnalytticsManager.VideoWatched" + e.Message);
        }
    }

    /// <summary>
    /// Maps a buff to an integer code. Coin buffs give 0. Item buffs give 1 to 5 by item type:
    /// CoinPicker 1, Ghost 2, ForceField 3, BarsByTime 4, BarsByCoins 5. Any other buff type or
    /// unlisted item gives -1. For example, a ForceField item yields 3.
    /// </summary>
    public static int GetBuffType(AvailableBuff buff)
    {
        if (buff.type == BuffType.Item)
        {
            switch (buff.itemType)
            {
                case DoubleTapItem.BarsByCoins:
                    return 5;
                case DoubleTapItem.BarsByTime:
                    return 4;
                case DoubleTapItem.ForceField:
                    return 3;
                case DoubleTapItem.CoinPicker:
                    return 1;

                case DoubleTapItem.Ghost:
                    return 2;                   

                default:
                    return -1;

            }
        }
        else if (buff.type == BuffType.Coin)
        {
            return 0;
        }
        else
        {
            return -1;
        }

    }

    /// <summary>
    /// Casts the enums to int and forwards to VideoWatched, so this send shares that method's
    /// exception handling. Lives come before coins in the parameter list, so check the argument
    /// order at each call.
    /// </summary>
    public static void SendVideoData(VideoType videoType, VideoStatus videoStatus, int lifes, int coins, int rewardQuntity, int checkpointId)
    {
        VideoWatched(new VideoWatchedDTO
        {
            videoType = (int)videoType,
            videoStatus = (int)videoStatus,
            totalLifes = lifes,
            totalCoins = coins,
            rewardQuantity = rewardQuntity,
            checkpointId = checkpointId
        });
    }
    #endregion
}
