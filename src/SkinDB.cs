/*
 * Holds the ball, trail and sparks catalogues and keeps the player's saved unlock state in step
 * with them through SaveLoadManager. GenerateUnlockableData builds fresh saved state from each
 * skin's starting flags. CheckSkinDbForUpdate rebuilds any saved category whose length or ids no
 * longer match its catalogue, carrying entries over by skinId. During play, the public update methods
 * each load the saved state, reveal skins whose minHeight lies below a new height and/or unlock
 * random revealed skins, then save it back. Each change runs as its own load, modify and save
 * cycle, so no player state is held here between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// The position of a skin in each catalogue array sets its position in the saved arrays built
/// below, while the height and lookup code finds catalogue entries by skinId.
/// </summary>
[CreateAssetMenu(menuName = "TAL/Skin DB")]
public class SkinDB : ScriptableObject {

    /// <summary>
    /// SortSkinsByHeight reorders these arrays by minHeight.
    /// </summary>
    public BallSkin[] ballSkins;
    public TrailSkin[] trailSkins;
    public SparksSkin[] sparksSkin;

    /// <summary>
    /// Does a linear scan and returns the first skin with this id, or null when none matches; the
    /// Trail and Sparks lookups below work the same way.
    /// </summary>
    public BallSkin GetBallSkinById(int skinId)
    {
        for(int i = 0, l = ballSkins.Length; i < l; i++)
        {
            if (ballSkins[i].skinId == skinId)
                return ballSkins[i];
        }
        return null;
    }

    public TrailSkin GetTrailSkinById(int skinId)
    {
        for (int i = 0, l = trailSkins.Length; i < l; i++)
        {
            if (trailSkins[i].skinId == skinId)
                return trailSkins[i];
        }
        return null;
    }

    public SparksSkin GetSparksSkinById(int skinId)
    {
        for (int i = 0, l = sparksSkin.Length; i < l; i++)
        {
            if (sparksSkin[i].skinId == skinId)
                return sparksSkin[i];
        }
        return null;
    }

    /// <summary>
    /// The skins' unlock state must exist, and match the catalogue, before its first reader.
    /// </summary>
    public void GenerateOrUpdateUnlockableData()
    {
        if (SaveLoadManager.LoadUnlockableData() == null)
            GenerateUnlockableData();
        else
            CheckSkinDbForUpdate();
    }

    /// <summary>
    /// Rebuilds all three saved categories from the catalogue's starting flags, replacing any
    /// unlock progress stored in them, while other fields of a loaded UnlockableData are kept
    /// because that object is reused rather than recreated.
    /// </summary>
    public void GenerateUnlockableData()
    {
        int ballSkinsTotal = ballSkins.Length;
        UnlockableSkinPlayerData[] ballSkinDataArray = new UnlockableSkinPlayerData[ballSkinsTotal];
        for (int i = 0; i < ballSkinsTotal; i++)
        {
            // A skin that starts unlocked is always made visible as well, whatever startsVisible
            // says.
            ballSkinDataArray[i] = new UnlockableSkinPlayerData(ballSkins[i].skinId,
                ballSkins[i].startsVisible || ballSkins[i].startsUnlcoked, ballSkins[i].startsUnlcoked, true);
        }

        int trailSkinsTotal = trailSkins.Length;
        UnlockableSkinPlayerData[] trailSkinDataArray = new UnlockableSkinPlayerData[trailSkinsTotal];
        for (int i = 0; i < trailSkinsTotal; i++)
        {
            trailSkinDataArray[i] = new UnlockableSkinPlayerData(trailSkins[i].skinId,
                trailSkins[i].startsVisible || trailSkins[i].startsUnlcoked, trailSkins[i].startsUnlcoked, true);
        }

        int sparksSkinsTotal = sparksSkin.Length;
        UnlockableSkinPlayerData[] sparksSkinDataArray = new UnlockableSkinPlayerData[sparksSkinsTotal];
        for (int i = 0; i < sparksSkinsTotal; i++)
        {
            sparksSkinDataArray[i] = new UnlockableSkinPlayerData(sparksSkin[i].skinId,
                sparksSkin[i].startsVisible || sparksSkin[i].startsUnlcoked, sparksSkin[i].startsUnlcoked, true);
        }

        UnlockableData data = SaveLoadManager.LoadUnlockableData();
        if (data == null)
            data = new UnlockableData();

        // Indexing element 0 requires every catalogue to hold at least one skin; the first skin of
        // each category is marked as already seen.
        ballSkinDataArray[0].seenByPlayer = true;
        trailSkinDataArray[0].seenByPlayer = true;
        sparksSkinDataArray[0].seenByPlayer = true;

        data.unlockableBallSkins = ballSkinDataArray;
        data.unlockableTrailSkins = trailSkinDataArray;
        data.unlockableSparksSkins = sparksSkinDataArray;

        SaveLoadManager.SaveUnlockableData(data);

    }

    /// <summary>
    /// Brings saved state in line with a catalogue whose skins have changed, then saves;
    /// nothing is written when all three categories already match.
    /// </summary>
    public void CheckSkinDbForUpdate()
    {
        UnlockableData storedData = SaveLoadManager.LoadUnlockableData();

        int ballSkinsTotal = ballSkins.Length;
        int trailSkinsTotal = trailSkins.Length;
        int sparksSkinsTotal = sparksSkin.Length;

        // Lengths and saved ids are checked, so a catalogue that swaps one skin for another
        // without changing the count is rebuilt as well.
        if (BallUnlockablesUpToDate(storedData, ballSkinsTotal) &&
            TrailUnlockablesUpToDate(storedData, trailSkinsTotal) &&
            SparksUnlockablesUpToDate(storedData, sparksSkinsTotal))
            return;

        // Udpate Ball Skin Category
        if (!BallUnlockablesUpToDate(storedData, ballSkinsTotal))
        {
            //ball skins have either been added of removed, creat a new list with skinDB currnet state
            UnlockableSkinPlayerData[] newPlayerBallSkinDataArray = new UnlockableSkinPlayerData[ballSkinsTotal];

            // The new array follows catalogue order and matches entries by skinId: with saved ids
            // [1,2] and catalogue ids [1,3,4], the result is saved entry 1, fresh entries for 3
            // and 4, and entry 2 dropped.
            for (int i = 0; i < ballSkinsTotal; i++)
            {
                int skinId = ballSkins[i].skinId;
               
                int dataIndex = CheckForIdInStoredUnlockableData(storedData.unlockableBallSkins, skinId);
                if (dataIndex == -1)
                {
                    //new skin, create playData for new skin
                    newPlayerBallSkinDataArray[i] = new UnlockableSkinPlayerData(ballSkins[i].skinId,
                    ballSkins[i].startsVisible || ballSkins[i].startsUnlcoked, ballSkins[i].startsUnlcoked, true);
                }
                else
                {
                    //add in the previous skin to the correct idex
                    newPlayerBallSkinDataArray[i] = storedData.unlockableBallSkins[dataIndex];
                }

            }
            storedData.unlockableBallSkins = newPlayerBallSkinDataArray;
        }
        // udpate Trail Skin Category
        if (!TrailUnlockablesUpToDate(storedData, trailSkinsTotal))
        {
            UnlockableSkinPlayerData[] newPlayerTrailSkinDataArray = new UnlockableSkinPlayerData[trailSkinsTotal];

            for (int i = 0; i < trailSkinsTotal; i++)
            {
                int skinId = trailSkins[i].skinId;

                int dataIndex = CheckForIdInStoredUnlockableData(storedData.unlockableTrailSkins, skinId);
                if (dataIndex == -1)
                {
                    //new skin, create playData for new skin
                    newPlayerTrailSkinDataArray[i] = new UnlockableSkinPlayerData(trailSkins[i].skinId,
                    trailSkins[i].startsVisible || trailSkins[i].startsUnlcoked, trailSkins[i].startsUnlcoked, true);
                }
                else
                {
                    //add in the previous skin to the correct idex
                    newPlayerTrailSkinDataArray[i] = storedData.unlockableTrailSkins[dataIndex];
                }

            }
            storedData.unlockableTrailSkins = newPlayerTrailSkinDataArray;
        }
        // udpate Sparks Skin Category
        if (!SparksUnlockablesUpToDate(storedData, sparksSkinsTotal))
        {
            UnlockableSkinPlayerData[] newPlayerSparksSkinDataArray = new UnlockableSkinPlayerData[sparksSkinsTotal];

            for (int i = 0; i < sparksSkinsTotal; i++)
            {
                int skinId = sparksSkin[i].skinId;

                int dataIndex = CheckForIdInStoredUnlockableData(storedData.unlockableSparksSkins, skinId);
                if (dataIndex == -1)
                {
                    //new skin, create playData for new skin
                    newPlayerSparksSkinDataArray[i] = new UnlockableSkinPlayerData(sparksSkin[i].skinId,
                    sparksSkin[i].startsVisible || sparksSkin[i].startsUnlcoked, sparksSkin[i].startsUnlcoked, true);
                }
                else
                {
                    //add in the previous skin to the correct idex
                    newPlayerSparksSkinDataArray[i] = storedData.unlockableSparksSkins[dataIndex];
                }

            }
            storedData.unlockableSparksSkins = newPlayerSparksSkinDataArray;
        }

        SaveLoadManager.SaveUnlockableData(storedData);

    }


    /// <summary>
    /// Returns the index of the first entry with this id, or -1 when it is absent;
    /// CheckSkinDbForUpdate reads -1 as a skin new to the catalogue.
    /// </summary>
    private int CheckForIdInStoredUnlockableData(UnlockableSkinPlayerData[] storedSkins, int skinId)
    {
        int totalSkins = storedSkins.Length;
        for(int i = 0; i < totalSkins; i++)
        {
            if (storedSkins[i].skinId == skinId)
                return i;
        }

        return -1;
    }


    /// <summary>
    /// Staleness tests used both for the early exit and for each category's rebuild; they check
    /// the count and that every saved id is still in the catalogue.
    /// </summary>
    private bool BallUnlockablesUpToDate(UnlockableData unlockableData, int ballSkinCount)
    {
        return unlockableData.unlockableBallSkins.Length == ballSkinCount && unlockableData.unlockableBallSkins.All(x => GetBallSkinById(x.skinId) != null);
    }
    private bool TrailUnlockablesUpToDate(UnlockableData unlockableData, int trailSkinCount)
    {
        return unlockableData.unlockableTrailSkins.Length == trailSkinCount && unlockableData.unlockableTrailSkins.All(x => GetTrailSkinById(x.skinId) != null);
    }
    private bool SparksUnlockablesUpToDate(UnlockableData unlockableData, int sparksSkinCount)
    {
        return unlockableData.unlockableSparksSkins.Length == sparksSkinCount && unlockableData.unlockableSparksSkins.All(x => GetSparksSkinById(x.skinId) != null);
    }


    /// <summary>
    /// OrderBy is a stable sort, so skins with equal minHeight keep their relative order; each
    /// array is replaced by a new sorted one.
    /// </summary>
    public void SortSkinsByHeight()
    {
        SortBallSkinsByMinHeight();
        SortTrailSkinsByMinHeight();
        SortSparksSkinsByMinHeight();

    }

    public void SortBallSkinsByMinHeight()
    {
        ballSkins = ballSkins.OrderBy(x => x.minHeight).ToArray();
    }

    public void SortTrailSkinsByMinHeight()
    {
        trailSkins = trailSkins.OrderBy(x => x.minHeight).ToArray();
    }

    public void SortSparksSkinsByMinHeight()
    {
        sparksSkin = sparksSkin.OrderBy(x => x.minHeight).ToArray();
    }

    /// <summary>
    /// Only skins whose hasId is false are passed to SetId, so skins that already have ids are left
    /// alone.
    /// </summary>
    public void SetSkinsIds()
    {
        SetBallIds();
        SetTrailIds();
        SetSparksIds();
    }

    public void SetBallIds()
    {
        for(int i = 0; i < ballSkins.Length; i++)
        {
            if(!ballSkins[i].hasId)
                ballSkins[i].SetId(this);
        }
    }

    public void SetTrailIds()
    {
        for (int i = 0; i < trailSkins.Length; i++)
        {
            if (!trailSkins[i].hasId)
                trailSkins[i].SetId(this);
        }
    }

    public void SetSparksIds()
    {
        for (int i = 0; i < sparksSkin.Length; i++)
        {
            if (!sparksSkin[i].hasId)
                sparksSkin[i].SetId(this);
        }
    }

    /// <summary>
    /// Visibility is applied before rewards, so skins revealed by this height can already be picked
    /// as rewards in the same call; both changes are saved together.
    /// </summary>
    public void UpdateUnlockableData(int newHeight, int numberOfRewardedSkins)
    {
        UnlockableData unlockableData = SaveLoadManager.LoadUnlockableData();
        SetSkinsVisibleByHeight(newHeight, unlockableData);
        UnlockRewardedSkins(numberOfRewardedSkins, unlockableData);
        SaveLoadManager.SaveUnlockableData(unlockableData);
    }

    /// <summary>
    /// This method and the next load, apply a single step and save, for callers that need only that
    /// step.
    /// </summary>
    public void OnlySetSkinsVisibleByHeight(int newHeight)
    {
        UnlockableData unlockableData = SaveLoadManager.LoadUnlockableData();
        SetSkinsVisibleByHeight(newHeight, unlockableData);
        SaveLoadManager.SaveUnlockableData(unlockableData);
    }

    public void OnlyUnlockRewardedSkins(int numberOfRewardedSkins)
    {
        UnlockableData unlockableData = SaveLoadManager.LoadUnlockableData();
        UnlockRewardedSkins(numberOfRewardedSkins, unlockableData);
        SaveLoadManager.SaveUnlockableData(unlockableData);
    }

    /// <summary>
    /// Does nothing unless the height beats the last height processed; with the stored value at
    /// 120, a height of 100 or 120 changes nothing, while 150 runs the scan and stores 150.
    /// </summary>
    private void SetSkinsVisibleByHeight(int newHeight, UnlockableData unlockableData)
    {
        if (newHeight <= unlockableData.lastSkinSetVisibleHighScore)
            return;

        int ballSkinsTotal = unlockableData.unlockableBallSkins.Length;
        if (ballSkinsTotal > 0)
        {
            for (int i = 0; i < ballSkinsTotal; i++)
            {
                // The test is strict, so a skin with minHeight 50 is revealed by height 51 but not
                // by 50; each newly revealed skin gets seenByPlayer cleared so it counts as
                // unseen.
                if (!unlockableData.unlockableBallSkins[i].visible && (GetBallSkinById(unlockableData.unlockableBallSkins[i].skinId).minHeight < newHeight))
                {
                    unlockableData.unlockableBallSkins[i].visible = true;
                    unlockableData.unlockableBallSkins[i].seenByPlayer = false;
                }
            }
        }

        int trailSkinsTotal = unlockableData.unlockableTrailSkins.Length;
        if (trailSkinsTotal > 0)
        {
            for (int i = 0; i < trailSkinsTotal; i++)
            {
                if (!unlockableData.unlockableTrailSkins[i].visible && (GetTrailSkinById(unlockableData.unlockableTrailSkins[i].skinId).minHeight < newHeight))
                {
                    unlockableData.unlockableTrailSkins[i].visible = true;
                    unlockableData.unlockableTrailSkins[i].seenByPlayer = false;
                }
            }
        }

        int sparksSkinsTotal = unlockableData.unlockableSparksSkins.Length;
        if (sparksSkinsTotal > 0)
        {
            for (int i = 0; i < sparksSkinsTotal; i++)
            {
                if (!unlockableData.unlockableSparksSkins[i].visible && (GetSparksSkinById(unlockableData.unlockableSparksSkins[i].skinId).minHeight < newHeight))
                {
                    unlockableData.unlockableSparksSkins[i].visible = true;
                    unlockableData.unlockableSparksSkins[i].seenByPlayer = false;
                }
            }
        }

        // Recorded even when no skin was revealed, so later calls skip heights at or below this
        // one.
        unlockableData.lastSkinSetVisibleHighScore = newHeight;

    }

    /// <summary>
    /// Each reward draws a category, collects that category's entries that are visible but still
    /// locked, and unlocks one of them, clearing seenByPlayer.
    /// </summary>
    private void UnlockRewardedSkins(int numberOfSkins, UnlockableData unlockableData)
    {
        // Zero rewards returns at once; a negative count also grants nothing because the loop
        // never runs.
        if (numberOfSkins == 0)
            return;

        for (int j = 0; j < numberOfSkins; j++)
        {
            int randomType = Random.Range(0, 3);
            List<int> validSkinIndexes = new List<int>();
            switch (randomType)
            {
                case 0:
                    for (int i = 0, l = unlockableData.unlockableBallSkins.Length; i < l; i++)
                    {
                        if (unlockableData.unlockableBallSkins[i].visible && !unlockableData.unlockableBallSkins[i].unlocked)
                        {
                            validSkinIndexes.Add(i);
                        }
                    }

                    // With no candidate in the drawn category the method returns, so any rewards
                    // still left in this call are not granted, even if another category has
                    // candidates.
                    if (validSkinIndexes.Count == 0)
                        return;

                    int randomIndex = Random.Range(0, validSkinIndexes.Count);

                    unlockableData.unlockableBallSkins[validSkinIndexes[randomIndex]].unlocked = true;
                    unlockableData.unlockableBallSkins[validSkinIndexes[randomIndex]].seenByPlayer = false;

                    break;
                case 1:
                    for (int i = 0, l = unlockableData.unlockableTrailSkins.Length; i < l; i++)
                    {
                        if (unlockableData.unlockableTrailSkins[i].visible && !unlockableData.unlockableTrailSkins[i].unlocked)
                        {
                            validSkinIndexes.Add(i);
                        }
                    }

                    if (validSkinIndexes.Count == 0)
                        return;

                    int randomIndex1 = Random.Range(0, validSkinIndexes.Count);

                    unlockableData.unlockableTrailSkins[validSkinIndexes[randomIndex1]].unlocked = true;
                    unlockableData.unlockableTrailSkins[validSkinIndexes[randomIndex1]].seenByPlayer = false;

                    break;

                case 2:
                    for (int i = 0, l = unlockableData.unlockableSparksSkins.Length; i < l; i++)
                    {
                        if (unlockableData.unlockableSparksSkins[i].visible && !unlockableData.unlockableSparksSkins[i].unlocked)
                        {
                            validSkinIndexes.Add(i);
                        }
                    }

                    if (validSkinIndexes.Count == 0)
                        return;

                    int randomIndex2 = Random.Range(0, validSkinIndexes.Count);

                    unlockableData.unlockableSparksSkins[validSkinIndexes[randomIndex2]].unlocked = true;
                    unlockableData.unlockableSparksSkins[validSkinIndexes[randomIndex2]].seenByPlayer = false;

                    break;

                default:
                    break;
            }

        }

    }


}
