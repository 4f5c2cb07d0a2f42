/*
 * Runs a skin-selection screen with three separate carousels: ball, trail and sparks. On Start it
 * has the skin database generate or update the unlock data, loads the saved copy, and builds one
 * displayable array per category by matching each saved entry to its skin asset by id. It then
 * restores the previously selected position in each carousel and shows those skins on the preview
 * dummy. Next and Previous handlers wrap the index, redraw the preview and the button, mark the
 * skin as seen and refresh the play button. Unlock handlers spend coins and save both player data
 * and unlock data at once. Seen flags stay in memory until the player selects skins or leaves the
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SkinManager : MonoBehaviour
{
    /// <summary>
    /// Sum of the lengths of the three saved arrays. Each GetDisplayable method adds to it rather
    /// than assigning it, so Start resets it first.
    /// </summary>
    public int totalSkinCount;
    /// <summary>
    /// Counts entries that are both visible and unlocked at load time, and goes up by one on each
    /// successful purchase.
    /// </summary>
    public int totalUnlockedSkins;
    public BallSkin currentBallSkin;
    public TrailSkin currentTrailSkin;
    public SparksSkin currentSparksSkin;

    [Header("References")]
    public SkinDB skins;
    public SkinDisplayDummy dummy;
    public LevelManager levelManager;
    /// <summary>
    /// Saved unlock state loaded in Start. Its per-category arrays are read with the same index as
    /// the displayable arrays, and this object is what SaveUnlockableData writes back.
    /// </summary>
    UnlockableData unlockableData;
    /// <summary>
    /// The entry at the current index of each carousel, reassigned by the matching
    /// Set...SkinByIndex method. Buttons, purchases, the play button and SelectSkins all read
    /// these.
    /// </summary>
    public UnlockableSkin currentBallDisplayableSkin;
    public UnlockableSkin currentTrailDisplayableSkin;
    public UnlockableSkin currentSparksDisplayableSkin;

    /// <summary>
    /// One entry per saved skin, in saved-data order, so an entry's position in the array equals
    /// its index field.
    /// </summary>
    public UnlockableSkin[] displayableBallSkins;
    public UnlockableSkin[] displayableTrailSkins;
    public UnlockableSkin[] displayableSparksSkins;

    /// <summary>
    /// Shown on the preview in place of the real skin while the entry at the current index is not
    /// visible.
    /// </summary>
    public BallSkin ballMysterySkin;
    public TrailSkin trailMysterySkin;
    public SparksSkin sparksMysterySkin;

    public LevelManager levelManger;
    public AudioSource buySrc;
    public AudioSource wrongSrc;

    [Header("Counters")]
    public int ballIndex;
    public int trailIndex;
    public int sparksIndex;
    /// <summary>
    /// Set from the saved array lengths. Index wrapping, the restore loops and the "n/m" labels all
    /// read them.
    /// </summary>
    int ballSkinsCount;
    int trailSkinsCount;
    int sparksSkinsCount;

    [Header("UI")]
    public SkinButton ballButton;
    public SkinButton trailButton;
    public SkinButton sparksButton;
    public Text ballText;
    public Text trailText;
    public Text sparksText;
    public GameObject newBallNotification;
    public GameObject newTrailNotification;
    public GameObject newSparksNotification;
    public Text coinDisplay;
    public Text totalSkinCountDisplay;
    public GameObject PlayButtonOk;
    public GameObject PlayButtonRed;
    public GameObject newSkinNotification;
    /// <summary>
    /// Holds entries that were unseen at load. Ball entries are pushed first, then trail, then
    /// sparks, so Pop returns the last sparks entry first.
    /// </summary>
    public Stack<UnlockableSkin> newSkins;
    public int newSkinCount;

    /// <summary>
    /// Set whenever a skin is first marked seen. SaveAfterSkinsAreSeenByPlayer writes the unlock
    /// data only while this is true.
    /// </summary>
    bool saveSeenByPlayerSkins;
    /// <summary>
    /// Gate for NewSkinNotificationButton: while false, the button does nothing.
    /// </summary>
    public bool newSkinButton;
    public TwoNumberLerper twoNumberLerper;

    /// <summary>
    /// Unseen counts per category that drive the three badges. They are incremented at load and
    /// decremented as each skin is first seen.
    /// </summary>
    int newBalls;
    int newTrails;
    int newSparks;

    void Start()
    {
        // Subscribed here and removed in OnDisable, so a theme change re-applies the three buttons
        // while this object is active.
        ColorThemeManager.instance.OnColorChange += UpdateColorTheme;

        // The database update runs before LoadUnlockableData reads the saved unlock data.
        skins.GenerateOrUpdateUnlockableData();
        unlockableData = SaveLoadManager.LoadUnlockableData();

        totalSkinCount = 0;
        totalUnlockedSkins = 0;


        newSkinCount = 0;
        newBalls = 0;
        newTrails = 0;
        newSparks = 0;
        // The stack must exist before the GetDisplayable calls below, because they push unseen
        // entries onto it.
        newSkins = new Stack<UnlockableSkin>();


        // These fill the displayable arrays and the count fields. They must run before
        // GetPreviouslySelectedIndexes, whose loops are bounded by those counts.
        GetDisplayableBallSkins(unlockableData.unlockableBallSkins);
        GetDisplayableTrailSkins(unlockableData.unlockableTrailSkins);
        GetDisplayableSparksSkins(unlockableData.unlockableSparksSkins);


        UpdateTotalSkinCountDisplay();
        UpdateNewSkinNotification();


        // The order matters. Indexes are restored first; SetSkinsByIndex then assigns the current
        // displayable skins, which SetStartingButtonProperties and UpdatePlayButton read.
        GetPreviouslySelectedIndexes();
        SetSkinsByIndex();
        SetStartingButtonProperties();

        UpdateCoinDisplay();
        UpdatePlayButton();
    }

    private void OnDisable()
    {
        ColorThemeManager.instance.OnColorChange -= UpdateColorTheme;
    }



    private void CheckForRepeatedIds()
    {

        // Compares each array's length with its number of distinct ids. For example, ids 5, 7, 5
        // give 3 against 2, so an error is logged. Nothing is changed.
        if (skins.ballSkins.Length != skins.ballSkins.Select(x => x.skinId).Distinct().ToArray().Length)
        {
            Debug.LogError("Repeated Ids in Ball Skins");
        }

        if (skins.trailSkins.Length != skins.trailSkins.Select(x => x.skinId).Distinct().ToArray().Length)
        {
            Debug.LogError("Repeated Ids in Trail Skins");
        }

        if (skins.sparksSkin.Length != skins.sparksSkin.Select(x => x.skinId).Distinct().ToArray().Length)
        {
            Debug.LogError("Repeated Ids in Sparks Skins");
        }
    }


    void UpdateNewSkinNotification()
    {

        // Each badge is shown while its category still has at least one unseen skin.
        newBallNotification.SetActive(newBalls > 0);
        newTrailNotification.SetActive(newTrails > 0);
        newSparksNotification.SetActive(newSparks > 0);
    }

    /// <summary>
    /// Moves the matching carousel to the most recently pushed unseen skin and marks it seen
    /// through the normal change path.
    /// </summary>
    public void NewSkinNotificationButton()
    {
        if (!newSkinButton) return;

        if (newSkins.Count>0)
        {
            UnlockableSkin newSkin;
            // Pops until an unseen entry turns up or the stack runs out. Popped entries that were
            // already seen are discarded, and the stack is never refilled. If the loop ends on a
            // seen entry, the stack is empty and the method returns without moving.
            do
            {
                newSkin = newSkins.Pop();

            } while (newSkin.seenByPlayer && newSkins.Count > 0);
            if (newSkin.seenByPlayer) return;

            switch (newSkin.type)
            {
                case (SkinType.Ball):
                    // Steps forward with wrap-around until the index equals the entry's index.
                    // Because that index is the entry's array position, the loop ends within one
                    // full cycle. For example, with a count of 5, going from 3 to target 1 runs
                    // 3→4→0→1.
                    while (ballIndex!=newSkin.index)
                    {
                        IncreaseBallIndex();
                    }
                    // ChangeBallSkin marks the entry seen, which decrements newBalls and
                    // newSkinCount and refreshes the badges.
                    ChangeBallSkin();
                    break;
                case (SkinType.Trail):
                    while (trailIndex != newSkin.index)
                    {
                        IncreaseTrailIndex();
                    }
                    ChangeTrailSkin();
                    break;
                case (SkinType.Sparks):
                    while (sparksIndex != newSkin.index)
                    {
                        IncreaseSparksIndex();
                    }
                    ChangeSparksSkin();
                    break;
                default:
                    break;
            }
        }
        
        // Runs even when the stack was empty, so the badges always match the counters.
        UpdateNewSkinNotification();
    }



    void UpdateTotalSkinCountDisplay()
    {
        // Shows unlocked over total, for example "12/30".
        totalSkinCountDisplay.text = totalUnlockedSkins.ToString() + "/" + totalSkinCount.ToString();
    }

    void SetStartingButtonProperties()
    {
        SetBallButtonValues();
        SetTrailButtonValues();
        SetSparksButtonValues();
    }

    /// <summary>
    /// Scans each whole array and keeps the last position whose id matches the saved selection. If
    /// no id matches, the index keeps the value it already had.
    /// </summary>
    void GetPreviouslySelectedIndexes()
    {
        SkinIds previousSkins = SaveLoadManager.GetPreviouslySelectedSkins();

        for (int i = 0; i < ballSkinsCount; i++)
        {
            if (displayableBallSkins[i].skinId ==previousSkins.ballSkinId)
            {
                ballIndex = i;
            }
        }

        for (int i = 0; i < trailSkinsCount; i++)
        {
            if (displayableTrailSkins[i].skinId == previousSkins.trailSkinId)
            {
                trailIndex = i;
            }
        }

        for (int i = 0; i < sparksSkinsCount; i++)
        {
            if (displayableSparksSkins[i].skinId == previousSkins.sparksSkinId)
            {
                sparksIndex = i;
            }
        }
    }

    void SetSkinsByIndex()
    {
        SetBallSkinByIndex();
        SetTrailSkinByIndex();
        SetSparksSkinByIndex();
    }

    void SetBallSkinByIndex()
    {
        // The label is 1-based: index 0 of 8 skins shows "1/8".
        ballText.text = (ballIndex + 1) + "/" + ballSkinsCount;

        currentBallDisplayableSkin = displayableBallSkins[ballIndex];
        // A hidden entry puts the mystery skin on the preview, but the current displayable skin is
        // still the real entry, so the button and purchase logic act on that real entry.
        if (!displayableBallSkins[ballIndex].visible)
        {
            SetBallSkinOnDummy(ballMysterySkin);
        }
        else
        {
            SetBallSkinOnDummy(currentBallDisplayableSkin.referencedBallSkin);
        }
    }

    void SetTrailSkinByIndex()
    {
        trailText.text = (trailIndex+1).ToString() + "/" + trailSkinsCount.ToString();

        currentTrailDisplayableSkin = displayableTrailSkins[trailIndex];
        if (!displayableTrailSkins[trailIndex].visible)
        {
            SetTrailSkinOnDummy(trailMysterySkin);
        }
        else
        {
            SetTrailSkinOnDummy(currentTrailDisplayableSkin.referencedTrailSkin);
        }
    }

    void SetSparksSkinByIndex()
    {
        sparksText.text = (sparksIndex + 1) + "/" + sparksSkinsCount;

        currentSparksDisplayableSkin = displayableSparksSkins[sparksIndex];
        if (!displayableSparksSkins[sparksIndex].visible)
        {
            SetSparksSkinOnDummy(sparksMysterySkin);
        }
        else
        {
            SetSparksSkinOnDummy(currentSparksDisplayableSkin.referencedSparksSkin);
        }
    }

    /// <summary>
    /// Acts only the first time an entry is shown. It flips the seen flag in both the saved data
    /// and the displayable entry, sets the save flag and decrements the counters, so repeat visits
    /// never lower the counts again.
    /// </summary>
    void SetBallSeen()
    {
        if (!displayableBallSkins[ballIndex].seenByPlayer)
        {
            saveSeenByPlayerSkins = true;
            // Indexes the saved array with the carousel index, which relies on both arrays keeping
            // the same order.
            unlockableData.unlockableBallSkins[ballIndex].seenByPlayer = true;
            displayableBallSkins[ballIndex].seenByPlayer = true;
            newSkinCount--;
            newBalls--;
            UpdateNewSkinNotification();
        }
    }

    void SetTrailSeen()
    {
        if (!displayableTrailSkins[trailIndex].seenByPlayer)
        {
            saveSeenByPlayerSkins = true;
            unlockableData.unlockableTrailSkins[trailIndex].seenByPlayer = true;
            displayableTrailSkins[trailIndex].seenByPlayer = true;
            newSkinCount--;
            newTrails--;
            UpdateNewSkinNotification();
        }
    }

    void SetSparksSeen()
    {
        if (!displayableSparksSkins[sparksIndex].seenByPlayer)
        {
            saveSeenByPlayerSkins = true;
            unlockableData.unlockableSparksSkins[sparksIndex].seenByPlayer = true;
            displayableSparksSkins[sparksIndex].seenByPlayer = true;
            newSkinCount--;
            newSparks--;
            UpdateNewSkinNotification();
        }
    }

    public void NextBallSkin()
    {
        IncreaseBallIndex();
        ChangeBallSkin();
    }

    /// <summary>
    /// Wraps forward: with 4 skins, index 3 goes to 0.
    /// </summary>
    void IncreaseBallIndex()
    {
        if (ballIndex == ballSkinsCount - 1)
        {
            ballIndex = 0;
        }
        else
        {
            ballIndex++;
        }

    }

    /// <summary>
    /// SetBallSkinByIndex runs first because it reassigns currentBallDisplayableSkin, which the
    /// button and play-button steps then read.
    /// </summary>
    void ChangeBallSkin()
    {
        SetBallSkinByIndex();
        SetBallButtonValues();
        SetBallSeen();
        UpdatePlayButton();
    }


    public void PreviousBallSkin()
    {
        DecreaseBallIndex();
        ChangeBallSkin();
    }

    void DecreaseBallIndex()
    {
        // Wraps backward: index 0 goes to count-1.
        if (ballIndex == 0)
        {
            ballIndex = ballSkinsCount - 1;
        }
        else
        {
            ballIndex--;
        }

    }

    void SetBallButtonValues()
    {
        ballButton.SetButtonProperties(currentBallDisplayableSkin);
    }




    public void NextTrailSkin()
    {
        IncreaseTrailIndex();
        ChangeTrailSkin();
    }

    void IncreaseTrailIndex()
    {
        if (trailIndex == trailSkinsCount - 1)
        {
            trailIndex = 0;
        }
        else
        {
            trailIndex++;
        }
    }

    void ChangeTrailSkin()
    {
        SetTrailSkinByIndex();
        SetTrailButtonValues();
        SetTrailSeen();
        UpdatePlayButton();
    }

    public void PreviousTrailSkin()
    {
        DecreaseTrailIndex();
        ChangeTrailSkin();
    }
    void DecreaseTrailIndex()
    {
        if (trailIndex == 0)
        {
            trailIndex = trailSkinsCount - 1;
        }
        else
        {
            trailIndex--;
        }
    }

    void SetTrailButtonValues()
    {
        trailButton.SetButtonProperties(currentTrailDisplayableSkin);
    }


    //Sparks
    public void NextSparksSkin()
    {
        IncreaseSparksIndex();
        ChangeSparksSkin();
    }

    void IncreaseSparksIndex()
    {
        if (sparksIndex == sparksSkinsCount - 1)
        {
            sparksIndex = 0;
        }
        else
        {
            sparksIndex++;
        }
    }

    void ChangeSparksSkin()
    {
        SetSparksSkinByIndex();
        SetSparksButtonValues();
        SetSparksSeen();
        UpdatePlayButton();
    }

    public void PreviousSparksSkin()
    {
        DecreaseSparksIndex();
        ChangeSparksSkin();
    }
    void DecreaseSparksIndex()
    {
        if (sparksIndex == 0)
        {
            sparksIndex = sparksSkinsCount - 1;
        }
        else
        {
            sparksIndex--;
        }

    }

    void SetSparksButtonValues()
    {
        sparksButton.SetButtonProperties(currentSparksDisplayableSkin);
    }

    /// <summary>
    /// Re-applies each category's button properties for the current skins when the color theme
    /// changes.
    /// </summary>
    void UpdateColorTheme()
    {
        SetBallButtonValues();
        SetTrailButtonValues();
        SetSparksButtonValues();
    }

    /// <summary>
    /// Builds the ball carousel by matching each saved entry to its asset by id. It copies prices
    /// and minHeight from the asset and takes the unlocked and seen flags from the save.
    /// </summary>
    public void GetDisplayableBallSkins(UnlockableSkinPlayerData[] storedBallSkins)
    {
        int ballSkinCount = storedBallSkins.Length;


        totalSkinCount += ballSkinCount;
        ballSkinsCount = ballSkinCount;

        displayableBallSkins = new UnlockableSkin[ballSkinCount];



        for (int i = 0; i < ballSkinCount; i++)
        {
            var storedSkin = storedBallSkins[i];

            BallSkin ballSkin = this.skins.GetBallSkinById(storedSkin.skinId);

            // Visibility starts out as a strict comparison with the local high score. With
            // minHeight 100, a score of 100 stays hidden and a score of 101 is visible.
            displayableBallSkins[i] = new UnlockableSkin
            {
                skinId = storedSkin.skinId,
                type = SkinType.Ball,
                visible = FlowSingleton.instance.playerData.localHighScore > ballSkin.minHeight ? true : false,
                unlocked = storedSkin.unlocked,
                coinPrice = ballSkin.coinPrice,
                diamondPrice = ballSkin.diamondPrice,
                referencedBallSkin = ballSkin,
                minHeight = ballSkin.minHeight,
                seenByPlayer = storedSkin.seenByPlayer,
                index = i
            };

            // A saved visible flag overrides the score check, so once a skin is visible it stays
            // visible.
            if (unlockableData.unlockableBallSkins[i].visible)
            {
                displayableBallSkins[i].visible = true;
            }

            // Copies newly earned visibility into the in-memory saved data. It reaches disk only
            // when a later save call writes unlockableData.
            if (displayableBallSkins[i].visible && !unlockableData.unlockableBallSkins[i].visible)
            {
                unlockableData.unlockableBallSkins[i].visible = true;
            }

            // Only entries that are both visible and unlocked count toward the unlocked total.
            if (displayableBallSkins[i].visible && displayableBallSkins[i].unlocked)
            {
                totalUnlockedSkins++;
            }

            // Unseen entries are queued and counted whether or not they are visible.
            if (!displayableBallSkins[i].seenByPlayer)
            {
                newSkins.Push(displayableBallSkins[i]);
                newBalls++;
                newSkinCount++;
            }
        }
    }



    /// <summary>
    /// Same as the ball version, for trails.
    /// </summary>
    public void GetDisplayableTrailSkins(UnlockableSkinPlayerData[] storedTrailSkins)
    {
        int trailSkinCount = storedTrailSkins.Length;

        totalSkinCount += trailSkinCount;
        trailSkinsCount = trailSkinCount;

        displayableTrailSkins = new UnlockableSkin[trailSkinCount];

        for (int i = 0; i < trailSkinCount; i++)
        {
            var storedSkin = storedTrailSkins[i];

            TrailSkin trailSkin = this.skins.GetTrailSkinById(storedSkin.skinId);
            // Logs the saved id and its position when no trail asset has that id.
            if (trailSkin == null)
            {
                print((storedSkin.skinId+",   " +i));
            }
            displayableTrailSkins[i] = new UnlockableSkin
            {
                skinId = storedSkin.skinId,
                type = SkinType.Trail,
                visible = FlowSingleton.instance.playerData.localHighScore > trailSkin.minHeight ? true : false,
                unlocked = storedSkin.unlocked,
                coinPrice = trailSkin.coinPrice,
                diamondPrice = trailSkin.diamondPrice,
                referencedTrailSkin = trailSkin,
                minHeight = trailSkin.minHeight,
                seenByPlayer = storedSkin.seenByPlayer,
                index = i
            };


            if (unlockableData.unlockableTrailSkins[i].visible)
            {
                displayableTrailSkins[i].visible = true;
            }

            if (displayableTrailSkins[i].visible && !unlockableData.unlockableTrailSkins[i].visible)
            {
                unlockableData.unlockableTrailSkins[i].visible = true;
            }

            if (displayableTrailSkins[i].visible && displayableTrailSkins[i].unlocked)
            {
                totalUnlockedSkins++;
            }

            if (!displayableTrailSkins[i].seenByPlayer)
            {
                newSkins.Push(displayableTrailSkins[i]);
                newTrails++;
                newSkinCount++;
            }
        }
    }

    /// <summary>
    /// Same as the ball version, for sparks.
    /// </summary>
    public void GetDisplayableSparksSkins(UnlockableSkinPlayerData[] storedSparksSkins)
    {
        int sparksSkinCount = storedSparksSkins.Length;

        totalSkinCount += sparksSkinCount;
        sparksSkinsCount = sparksSkinCount;

        displayableSparksSkins = new UnlockableSkin[sparksSkinCount];

        for (int i = 0; i < sparksSkinCount; i++)
        {
            UnlockableSkinPlayerData storedSkin = storedSparksSkins[i];

            SparksSkin sparksSkin = this.skins.GetSparksSkinById(storedSkin.skinId);

            displayableSparksSkins[i] = new UnlockableSkin
            {
                skinId = storedSkin.skinId,
                type = SkinType.Sparks,
                visible = FlowSingleton.instance.playerData.localHighScore > sparksSkin.minHeight ? true : false,
                unlocked = storedSkin.unlocked,
                coinPrice = sparksSkin.coinPrice,
                diamondPrice = sparksSkin.diamondPrice,
                referencedSparksSkin = sparksSkin,
                minHeight = sparksSkin.minHeight,
                seenByPlayer = storedSkin.seenByPlayer,
                index = i
            };


            if (unlockableData.unlockableSparksSkins[i].visible)
            {
                displayableSparksSkins[i].visible = true;
            }

            if (displayableSparksSkins[i].visible && !unlockableData.unlockableSparksSkins[i].visible)
            {
                unlockableData.unlockableSparksSkins[i].visible = true;
            }

            if (displayableSparksSkins[i].visible && displayableSparksSkins[i].unlocked)
            {
                totalUnlockedSkins++;
            }

            if (!displayableSparksSkins[i].seenByPlayer)
            {
                newSkins.Push(displayableSparksSkins[i]);
                newSparks++;
                newSkinCount++;
            }
        }
    }

    #region SKINCHANGING
    /// <summary>
    /// Each skin asset applies itself to the preview dummy found in the scene.
    /// </summary>
    public void SetBallSkinOnDummy(BallSkin ballSkin)
    {
        ballSkin.SetValuesInDummy();        
    }

    public void SetTrailSkinOnDummy(TrailSkin trailSkin)
    {
        trailSkin.SetValuesInDummy();
    }

    void SetSparksSkinOnDummy(SparksSkin sparksSkin)
    {
        sparksSkin.SetValuesInDummy();
    }
    #endregion


    #region UNLOCKSKIN

    public void UnlockBallSkin()
    {
        // Finishes any running lerp before the coin total is read or changed.
        if (twoNumberLerper.lerping)
        {
            twoNumberLerper.EndLerp();
        }

        // Visibility is checked on the saved data at the current index. A hidden skin plays the
        // wrong sound and returns before the play button is refreshed.
        if (!unlockableData.unlockableBallSkins[ballIndex].visible)
        {
            wrongSrc.Play();
            return;
        }

        // Buys only when the skin is still locked and coins cover the price. An equal amount is
        // enough: price 50 with 50 coins leaves 0. Otherwise the wrong sound plays.
        if (!currentBallDisplayableSkin.unlocked && FlowSingleton.instance.playerData.starCoin >= currentBallDisplayableSkin.coinPrice)
        {
            FlowSingleton.instance.playerData.starCoin -= currentBallDisplayableSkin.coinPrice;

            ballButton.buyParticles.Play();
            ballButton.buySrc.Play();

            // Player data is saved right after the coins are taken, and before the unlock data is
            // saved.
            SaveLoadManager.SavePlayerData(FlowSingleton.instance.playerData);
            UpdateCoinDisplay();

            unlockableData.unlockableBallSkins[ballIndex].visible = true;
            unlockableData.unlockableBallSkins[ballIndex].unlocked = true;

            // Redraws from the index. The saved entry is now visible, but the preview still
            // follows the displayable entry's visible flag, which is set a few lines below.
            SetBallSkinByIndex();

            SaveLoadManager.SaveUnlockableData(unlockableData);

            // Updates the displayable entry too, so the button shows the unlocked state without a
            // reload.
            currentBallDisplayableSkin.visible = true;
            currentBallDisplayableSkin.unlocked = true;
            SetBallButtonValues();

            totalUnlockedSkins++;
            UpdateTotalSkinCountDisplay();

            // Passes 0 as the category argument here; the trail path passes 1 and the sparks path
            // passes 2.
            CustomAnalyticsManager.SkinUnlocked(unlockableData.unlockableBallSkins[ballIndex].skinId,0);
            buySrc.Play();
        }
        else
        {
            wrongSrc.Play();
        }

        // Runs after both success and failure, so the play button always reflects the three
        // current skins.
        UpdatePlayButton();

    }
    


    public void UnlockTrailSkin()
    {
        if (twoNumberLerper.lerping)
        {
            twoNumberLerper.EndLerp();
        }

        if (!unlockableData.unlockableTrailSkins[trailIndex].visible)
        {
            wrongSrc.Play();
            return;
        }

        if (!currentTrailDisplayableSkin.unlocked && FlowSingleton.instance.playerData.starCoin >= currentTrailDisplayableSkin.coinPrice)
        {
            FlowSingleton.instance.playerData.starCoin -= currentTrailDisplayableSkin.coinPrice;

            trailButton.buyParticles.Play();
            trailButton.buySrc.Play();

            SaveLoadManager.SavePlayerData(FlowSingleton.instance.playerData);
            UpdateCoinDisplay();

            unlockableData.unlockableTrailSkins[trailIndex].visible = true;
            unlockableData.unlockableTrailSkins[trailIndex].unlocked = true;

            SetTrailSkinByIndex();

            SaveLoadManager.SaveUnlockableData(unlockableData);


            // Writes through the array slot, which is the same object that SetTrailSkinByIndex
            // assigned to currentTrailDisplayableSkin.
            displayableTrailSkins[trailIndex].visible = true;
            displayableTrailSkins[trailIndex].unlocked = true;
            SetTrailButtonValues();

            totalUnlockedSkins++;
            UpdateTotalSkinCountDisplay();

            CustomAnalyticsManager.SkinUnlocked(unlockableData.unlockableTrailSkins[trailIndex].skinId, 1);
            buySrc.Play();
        }
        else
        {
            wrongSrc.Play();
        }

        UpdatePlayButton();
    }


    public void UnlockSparksSkin()
    {
        if (twoNumberLerper.lerping)
        {
            twoNumberLerper.EndLerp();
        }

        if (!unlockableData.unlockableSparksSkins[sparksIndex].visible)
        {
            wrongSrc.Play();
            return;
        }

        if (!currentSparksDisplayableSkin.unlocked && FlowSingleton.instance.playerData.starCoin >= currentSparksDisplayableSkin.coinPrice)
        {
            FlowSingleton.instance.playerData.starCoin -= currentSparksDisplayableSkin.coinPrice;


            sparksButton.buyParticles.Play();
            sparksButton.buySrc.Play();
            

            SaveLoadManager.SavePlayerData(FlowSingleton.instance.playerData);
            UpdateCoinDisplay();

            unlockableData.unlockableSparksSkins[sparksIndex].visible = true;
            unlockableData.unlockableSparksSkins[sparksIndex].unlocked = true;

            SetSparksSkinByIndex();

            SaveLoadManager.SaveUnlockableData(unlockableData);


            currentSparksDisplayableSkin.visible = true;
            currentSparksDisplayableSkin.unlocked = true;
            SetSparksButtonValues();

            totalUnlockedSkins++;
            UpdateTotalSkinCountDisplay();

            CustomAnalyticsManager.SkinUnlocked(unlockableData.unlockableSparksSkins[sparksIndex].skinId,2);
            buySrc.Play();
        }
        else
        {
            wrongSrc.Play();
        }

        UpdatePlayButton();

    }

    #endregion

    void UpdateCoinDisplay()
    {
        coinDisplay.text = FlowSingleton.instance.playerData.starCoin.ToString();
    }

    #region SKIN BUTTON
    public void SetDefaultDummyValues()
    {
        // Puts the dummy's own default skins back on the preview.
        SetBallSkinOnDummy(dummy.defaultBallSkin);
        SetTrailSkinOnDummy(dummy.defaultTrailSkin);
        SetSparksSkinOnDummy(dummy.defaultSParksSkin);
    }

    public void SelectSkins()
    {
        // Pending seen flags are saved first. The selected ids are then saved, sent to analytics,
        // and the level manager continues.
        SaveAfterSkinsAreSeenByPlayer();

        SaveLoadManager.SelectSkins(currentBallDisplayableSkin.skinId, currentTrailDisplayableSkin.skinId, currentSparksDisplayableSkin.skinId);

        SendSelectedSkinsData();
        levelManager.ContinueAfterChangeSkin();
    }

    private void SendSelectedSkinsData()
    {
        // The analytics record also carries the player's color theme id.
        var selectedSkinsDTO = new SkinCombinationSelectedDTO
        {
            ballSkinId = currentBallDisplayableSkin.skinId,
            trailSkinId = currentTrailDisplayableSkin.skinId,
            sparksSkinId = currentSparksDisplayableSkin.skinId,
            colorThemeId = FlowSingleton.instance.playerData.colorThemId
        };

        CustomAnalyticsManager.SkinCombinationSelected(selectedSkinsDTO);
    }

    void SaveAfterSkinsAreSeenByPlayer()
    {
        if (saveSeenByPlayerSkins)
        {
            SaveLoadManager.SaveUnlockableData(unlockableData);
        }
    }

    void UpdatePlayButton()
    {
        // Exactly one of the two play buttons is active: the OK one only when all three current
        // skins are unlocked.
        bool allUnlocked = true;
        if (!currentBallDisplayableSkin.unlocked)
        {
            allUnlocked = false;
        }       
        if (!currentTrailDisplayableSkin.unlocked)
        {
            allUnlocked = false;
        }
        if (!currentSparksDisplayableSkin.unlocked)
        {
            allUnlocked = false;
        }
        PlayButtonOk.SetActive(allUnlocked);
        PlayButtonRed.SetActive(!allUnlocked);
    }

    public void GoToMenuButton()
    {
        // Seen flags are saved before leaving. Any destination other than StartMenu or GamePlay
        // loads the "Buff Selection" level.
        SaveAfterSkinsAreSeenByPlayer();

        if (FlowSingleton.instance.changeSkinDestination == ChangeSkinDestination.StartMenu)
        {
            levelManager.GoToMenu();
        }
        else if (FlowSingleton.instance.changeSkinDestination == ChangeSkinDestination.GamePlay)
        {
            levelManager.LoadGamePlay();
        }
        else
        {
            levelManager.LoadLevel("Buff Selection");
        }
    }
    #endregion
}
