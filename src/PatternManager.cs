/*
 * Precomputes a run as a list of pattern ids and special codes, then turns that list into pooled
 * pattern objects as the camera climbs. PatternManager owns all the shared state: the id list and
 * its read index, the candidate list, the experience values and the running height. Three state
 * objects read and write these fields through their pm reference. Start builds the states, lets
 * the active one call GenerateLevel, and places the first patterns; Update then keeps adding
 * patterns until their top is 30 units above the camera. A boss code swaps the active state to
 * BossState, which stops reading the id list and serves boss patterns instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

/// <summary>
/// Record of a pattern's id and difficulty window, used to build the list of candidates for the
/// next pick.
/// </summary>
public struct PatternData
{
    public int id;
    public int difficulty;
    public int maxDifficulty;
    /// <summary>
    /// Set only through the copy constructor; the other constructors leave it false.
    /// </summary>
    public Boolean selectable;

    public PatternData(int id, int difficulty, int maxDifficulty)
    {
        this.id = id;
        this.difficulty = difficulty;
        this.maxDifficulty = maxDifficulty;
        this.selectable = false;
    }

    public PatternData(PatternData patterData, Boolean selectable)
    {
        this.id = patterData.id;
        this.difficulty = patterData.difficulty;
        this.maxDifficulty = patterData.maxDifficulty;
        this.selectable = selectable;
    }

    /// <summary>
    /// With getIdFromName the id comes from the object name with "pat_" or "p_" removed, so "p_12"
    /// gives 12; a name that is not a whole number after that removal makes Convert.ToInt32 throw.
    /// </summary>
    public PatternData(Pattern pattern, bool getIdFromName = false) 
    {
        // we use this for the patterns took from prefab folder
        if (getIdFromName)
            this.id = Convert.ToInt32(pattern.name.Replace("pat_",string.Empty).Replace("p_",string.Empty));
        else
            this.id = pattern.Id;

        this.difficulty = pattern.difficulty;
        this.maxDifficulty = pattern.maxDifficulty;
        this.selectable = false;
    }
}


/// <summary>
/// Serves boss patterns once a boss code has been reached; it ignores experience and the id list.
/// </summary>
public class BossState : IPatternManagerState
{
    public PatternManager pm;

    public BossState(PatternManager pm)
    {
        this.pm = pm;
    }

    /// <summary>
    /// While the boss is alive, each call returns the pattern whose index is the next entry of
    /// patternSequence and advances patternIndex; after the boss dies, every call returns a random
    /// checkpoint pattern.
    /// </summary>
    public Pattern GetNextPattern() 
    {
        Boss currentBoss = pm.boss;
        if (currentBoss.isAlive)
        {
            Pattern nextPattern = currentBoss.patterns[currentBoss.patternSequence[currentBoss.patternIndex]];
            currentBoss.patternIndex++;
            return nextPattern;
        }
        else
        {
            return pm.checkpointPatterns[UnityEngine.Random.Range(0, pm.checkpointPatterns.Length)];
        }
        
    }

    /// <summary>
    /// Picks the boss by the test id when boss testing is on, otherwise by the count of checkpoints
    /// reached plus one, so with 2 checkpoints reached it passes 3.
    /// </summary>
    public void Initialize()
    {
        if (FlowSingleton.instance.bossTesting)
        {
            pm.boss = BossManager.instance.GetBossById(FlowSingleton.instance.bossId);
        } else
        {
            pm.boss = BossManager.instance.GetBoss(pm.gm.startingGameState.reachedCheckpoints + 1);
        }

        pm.boss.SetPatterns(pm.boss.patterns);
    }

    public void SetPatternsWhitinExp(float experenience, Boolean isConsolationPattern)
    {
        // no change in experience cause boss state dont create patterns by experience
    }
}


/// <summary>
/// Default state: walks the precomputed id list, turning special codes into reward, video,
/// checkpoint or boss patterns and plain ids into entries of patternDB.patterns.
/// </summary>
public class PatternDBState : IPatternManagerState
{
    public PatternManager pm;

    public PatternDBState(PatternManager pm)
    {
        this.pm = pm;
    }

    /// <summary>
    /// Reads the id at idsArrayIndex and advances the index before dispatching, so each call
    /// consumes exactly one entry whatever it returns.
    /// </summary>
    public Pattern GetNextPattern()
    {
        int nextPatternId = pm.selectedPatternsIds[pm.idsArrayIndex];
        pm.idsArrayIndex++;
        if (nextPatternId == PatternManager.CodeReward)
        {
            return pm.rewardPatterns[UnityEngine.Random.Range(0, pm.rewardPatterns.Length)];
        }
        if (nextPatternId == PatternManager.CodeBoss)
        {
            // The swap comes before Initialize so that later calls from PatternManager reach the
            // boss state; the trigger is offset from the height at which the returned first
            // pattern will be placed.
            pm.state = pm.bossState;
            pm.state.Initialize();
            // instantiate boss intro pattern
            BossManager.instance.InstantiateTrigger(pm.totalPatternHeight + pm.boss.introTriggerOffset);
            return pm.boss.firstPattern;
        }
        if (nextPatternId == PatternManager.CodeVideo)
        {
            return pm.checkpointVideoPatterns[UnityEngine.Random.Range(0, pm.checkpointVideoPatterns.Length)];
        }
        if (nextPatternId == PatternManager.CodeCheckpoint)
        {
            // Setting checkpointCalled stops later Update calls from placing patterns.
            pm.checkpointCalled = true;
            return pm.checkpointPatterns[UnityEngine.Random.Range(0, pm.checkpointPatterns.Length)];
        }
        else
        {
            // Any other id is used directly as an index into patternDB.patterns.
            return pm.patternDB.patterns[nextPatternId];
        }
    }

    public void Initialize()
    {
        pm.GenerateLevel(); // now we have a randomized selectedpatterns list
    }

    /// <summary>
    /// Fills pm.selectablePatterns, which the caller has already cleared, with patterns whose
    /// difficulty window overlaps experience plus or minus patternSelectorRange; the consolation
    /// pass keeps only the upper bound, so every pattern easier than experience plus range
    /// qualifies.
    /// </summary>
    public void SetPatternsWhitinExp(float experenience, bool isConsolationPattern)
    {
        int dbLength = pm.patternDB.patterns.Length;

        if (!isConsolationPattern)
        {
            // when valid patterns arent found the consolation set of patterns is generated (easier without any range in consideration)
            for (int i = 0; i < dbLength; i++)
            {
                // With experience 10 and range 3, a pattern is skipped if its maxDifficulty is 7
                // or less or its difficulty is 13 or more, so difficulty 5 with max 8 is kept.
                if ((pm.patternDB.patterns[i].maxDifficulty <= (experenience - pm.patternSelectorRange)) ||
                    (pm.patternDB.patterns[i].difficulty >= (experenience + pm.patternSelectorRange)))
                    continue;
                pm.selectablePatterns.Add(new PatternData(pm.patternDB.patterns[i], false));
            }
        }
        else
        {
            for (int i = 0; i < dbLength; i++)
            {
                if (pm.patternDB.patterns[i].difficulty >= experenience + pm.patternSelectorRange)
                    continue;
                pm.selectablePatterns.Add(new PatternData(pm.patternDB.patterns[i], false));
            }     
        }
        
    }
}

/// <summary>
/// Same flow as the database state, but the candidates come from the fixed customPatternIds list.
/// </summary>
public class CustomArrayState : IPatternManagerState
{
    public PatternManager pm;

    public CustomArrayState(PatternManager pm)
    {
        this.pm = pm;
    }

    /// <summary>
    /// Consumes one id per call like the database state; reward, boss, video and checkpoint codes are
    /// handled here, and any other value indexes patternDB.patterns.
    /// </summary>
    public Pattern GetNextPattern()
    {
        int nextPatternId = pm.selectedPatternsIds[pm.idsArrayIndex];
        pm.idsArrayIndex++;
        
        if (nextPatternId == PatternManager.CodeReward)   
        {
            return pm.rewardPatterns[UnityEngine.Random.Range(0, pm.rewardPatterns.Length)];
        }
        if (nextPatternId == PatternManager.CodeBoss)
        {
            pm.state = pm.bossState;
            pm.state.Initialize();
            // instantiate boss intro pattern
            BossManager.instance.InstantiateTrigger(pm.totalPatternHeight + pm.boss.introTriggerOffset);
            return pm.boss.firstPattern;
        }
        if (nextPatternId == PatternManager.CodeVideo)
        {
            return pm.checkpointVideoPatterns[UnityEngine.Random.Range(0, pm.checkpointVideoPatterns.Length)];
        }
        if (nextPatternId == PatternManager.CodeCheckpoint)
        {
            pm.checkpointCalled = true;
            return pm.checkpointPatterns[UnityEngine.Random.Range(0, pm.checkpointPatterns.Length)];
        }
        else
        {
            return pm.patternDB.patterns[nextPatternId];
        }
    }

    public void Initialize()
    {
        // Create custom array
        int customPatternIdsLength = pm.customPatternIds.Length;
        // Every custom id gets difficulty 1 and maxDifficulty 1, so with range 3 they pass the
        // normal window only for experience above -2 and below 4; beyond that they come only from
        // the consolation pass, which accepts them whenever experience exceeds -2.
        pm.patternDB.customPatternDataArray = new PatternData[customPatternIdsLength];
        
        for (int i = 0; i < customPatternIdsLength; i++)
        {
            pm.patternDB.customPatternDataArray[i] = new PatternData(pm.customPatternIds[i], 1, 1);
        }
        
        // GenerateLevel must run after the array is built, because SelectNewPattern reads it
        // through SetPatternsWhitinExp.
        pm.GenerateLevel(); // now we have a randomized selectedpatterns list
    }

    public void SetPatternsWhitinExp(float experenience, Boolean isConsolationPattern)
    {
        int dbLength = pm.patternDB.customPatternDataArray.Length;

        if (!isConsolationPattern)
        {
            // when valid patterns arent found the consolation set of patterns is generated (easier without any range in consideration)
            for (int i = 0; i < dbLength; i++)
            {
                if ((pm.patternDB.customPatternDataArray[i].maxDifficulty <= (experenience - pm.patternSelectorRange)) ||
                   (pm.patternDB.customPatternDataArray[i].difficulty >= (experenience + pm.patternSelectorRange)))
                    continue;
                // Entries are added as stored; SelectNewPattern later uses their ids as indices
                // into patternDB.patterns.
                pm.selectablePatterns.Add(pm.patternDB.customPatternDataArray[i]);
            }
        }
        else
        {
            for (int i = 0; i < dbLength; i++)
            {
                if (pm.patternDB.customPatternDataArray[i].difficulty >= experenience + pm.patternSelectorRange)
                    continue;
                pm.selectablePatterns.Add(pm.patternDB.customPatternDataArray[i]);
            }
        }

    }
}


public class PatternManager : MonoBehaviour
{
	//Variables
	//Level Generator
    const int StartingPatternHeight = 13;
    /// <summary>
    /// Negative codes mixed into selectedPatternsIds; because they are negative they can never
    /// equal an index into patternDB.patterns, which is how the states tell them apart.
    /// </summary>
    public const int CodeBoss = -8055;
    public const int CodeCheckpoint = -555;
    public const int CodeReward = -333;
    public const int CodeVideo = -71630;
    [Header("Level Generation")]
    public IPatternManagerState state;
	public BossState bossState;
	public CustomArrayState customArrayState;
	public PatternDBState patternDBState;
	public Boolean useCustomPatternDataArray;
	public int[] customPatternIds;
    public Boolean noVideoWaitingTime;
    /// <summary>
    /// Half-width of the difficulty window; it is read from remote settings in Start and doubled by
    /// IncreaseExperience once experience passes the cap.
    /// </summary>
    public int patternSelectorRange;
    /// <summary>
    /// Base experience for the precomputed list; GenerateLevel restarts fakeExperience from it.
    /// </summary>
    [HideInInspector]
	public float startExperience;
    /// <summary>
    /// Live experience, raised by PatternCompleted and shown in development mode.
    /// </summary>
    [HideInInspector]
    public float currentExperience;
	private float fakeExperience; // for simulate exp increase on generate level
	
    private const float metersPerMinute = 190f;
    /// <summary>
    /// Cached size of selectablePatterns after each refill, read by SelectNewPattern to choose
    /// between passes.
    /// </summary>
    private int selectablePatternsCount;
    /// <summary>
    /// Written by SetRepeatability after each pick and read by GetIndexByRepeatability.
    /// </summary>
    private bool isLastPatRepeatable;
    private int lastPatternId;
    public int maxPatterns;
    public List<PatternData> selectablePatterns;
    /// <summary>
    /// The precomputed run: pattern indices mixed with the negative codes, filled by GenerateLevel
    /// and read in order from idsArrayIndex.
    /// </summary>
    public List<int> selectedPatternsIds;
	[HideInInspector]
	public int idsArrayIndex;
    /// <summary>
    /// World height of the top of the last placed pattern; each placement adds its patternHeight,
    /// and the next pattern starts here.
    /// </summary>
    [HideInInspector]
	public float totalPatternHeight;
    private Pattern[] activePatterns;

    [Header("Bosses")]
    public CheckpointMode checkpointMode;
    [HideInInspector]
    public Boolean checkpointCalled;
    public Boss boss;

    //UI Text ;)
    [Header("UI")]
    public UnityEngine.UI.Text patternDisplayText;
    public UnityEngine.UI.Text experienceText;
    
    [Header("Special Patterns")]
    public Pattern[] checkpointPatterns;
    public Pattern[] checkpointVideoPatterns;
    public Pattern[] rewardPatterns;
    /// <summary>
    /// When set, a failed roll for reward, checkpoint or video raises that chance by probDelta for
    /// the next entry, until a roll succeeds and the chance is reset.
    /// </summary>
    public Boolean incrementalProbs;
    /// <summary>
    /// Captured in Start before Initialize, because GenerateLevel uses it for the first trigger
    /// timings.
    /// </summary>
    private int initialGameManagerHeight;

    //Pooler
    [Header("Pooling")]
    public Pattern patternPrefab;
    public ObjectPool patternPool;
    Boolean videoPatternInGame;
	
	//References
	[Header("References")]
    public TALPatternDB patternDB;
    public Ball player;
    public GameElementsDB db;
    public GameManager gm;
    Transform camTransform;
    [HideInInspector]
    public int instatiatedPatterns;

    WaitForSeconds waitForPatternsHeight = new WaitForSeconds(0.5f);
    /// <summary>
    /// Earliest Time.timeSinceLevelLoad at which Update may fill again: the first fill comes after
    /// 0.5 s, then at least one second passes between fills.
    /// </summary>
    private float checkTime = 0.5f;
    public enum CheckpointMode { Boss, Checkpoint};

    private float patternHeightOffset = 30; // used for the first instatiation and the verifications in the update

    private System.DateTime dateTimeNow = System.DateTime.Now;

    /// <summary>
    /// Order matters: the states must exist and initialGameManagerHeight must be set before
    /// Initialize runs GenerateLevel, and the camera transform must be cached before the initial
    /// patterns are placed against its height.
    /// </summary>
    void Start()
    {


        patternSelectorRange = RemoteSettingsManager.instance.patternSelectorRange;

        bossState = new BossState(this);
        customArrayState = new CustomArrayState(this);
        patternDBState = new PatternDBState(this);

        state = patternDBState;


        initialGameManagerHeight = gm.initialHeight;
        instatiatedPatterns = 0;

        // Returning here leaves the candidate list, the camera and the id list unset; Update
        // checks the same flag, so it never touches them.
        if (DevelopmentControl.instance.noPatternGeneration)
            return;

        selectablePatterns = new List<PatternData>();
        
        currentExperience = startExperience + DevelopmentControl.instance.fakeStartingExperience;
        // initial height
        totalPatternHeight = StartingPatternHeight;
        camTransform = Camera.main.transform;


        // The custom list is used only when the flag is set and the list holds at least one id;
        // otherwise the database state stays active.
        if (useCustomPatternDataArray && (customPatternIds != null) && (customPatternIds.Length > 0))
        {
            state = customArrayState;
        }
        

        state.Initialize();

        InstantiateInitialPatterns();

        // The initial patterns have already consumed the front of the list, so the next entry to
        // be read is replaced with the boss code.
        if (FlowSingleton.instance.bossTesting)
        {
            // for call the boss instead reward the first time
            selectedPatternsIds[idsArrayIndex] = CodeBoss;
        }
    }
    
    /// <summary>
    /// Fills in bursts: once the placed top falls below the camera height plus 30, it places
    /// patterns until the top passes that line again or the checkpoint is placed, then waits a
    /// second before checking. With the camera at 200 and the top at 225, a fill runs until the
    /// first top above 230.
    /// </summary>
    void Update()
    {

        if (DevelopmentControl.instance.developmentMode)
            TestDisplay();

        if (checkpointCalled || DevelopmentControl.instance.noPatternGeneration || (Time.timeSinceLevelLoad <= checkTime))
            return;

        if (totalPatternHeight < (camTransform.position.y + patternHeightOffset))
        {
            checkTime = Time.timeSinceLevelLoad + 1f;
            dateTimeNow = dateTimeNow.AddSeconds(1);
            while (!checkpointCalled && totalPatternHeight < (camTransform.position.y + patternHeightOffset))
            {
                instatiatedPatterns++;
                CallPatternFromIdList();
            }
        }
    }

    /// <summary>
    /// Seconds until the next checkpoint: firstBossTime plus timeEquationAFactor times height,
    /// truncated, plus whole elapsed seconds; with 60, factor 0.1, height 100 and no elapsed time
    /// it gives 70.
    /// </summary>
    private int GetBossTime(int height, float elapsedTime)
    {
        return (int)(gm.firstBossTime + (RemoteSettingsManager.instance.timeEquationAFactor * height)) + (int)elapsedTime;
    }
    /// <summary>
    /// Ignores height: firstBossTime scaled by videoPatternTimeFactor, truncated, plus whole
    /// elapsed seconds.
    /// </summary>
    private int GetVideoTime(int height, float elapsedTime)
    {
        return (int)(gm.firstBossTime * RemoteSettingsManager.instance.videoPatternTimeFactor) + (int)elapsedTime;
    }
    
    /// <summary>
    /// Like GetBossTime, but the base time is scaled by rewardPatternTimeFactor; with base 60,
    /// factor 0.5, height 0 and no elapsed time it returns 30.
    /// </summary>
    private int GetRewardTime(int height, float elapsedTime)
    {
        return (int)(gm.firstBossTime * RemoteSettingsManager.instance.rewardPatternTimeFactor + 
            (RemoteSettingsManager.instance.timeEquationAFactor * height)) + (int)elapsedTime;
    }

    /// <summary>
    /// Simulates the climb at a fixed speed to lay out the run in advance: heights are seconds
    /// times 3.2, each iteration appends one entry, and the checks run in the order reward,
    /// checkpoint, video, then normal pattern. Only a normal pattern adds height, so after a
    /// special code the next iteration tests the remaining triggers at the same height.
    /// </summary>
    public void GenerateLevel()
    {
        // fakeExperience restarts from startExperience, so the list ramps difficulty without
        // touching currentExperience.
        fakeExperience = startExperience;

        selectedPatternsIds = new List<int>(1024);
        idsArrayIndex = 0;
        float currentPatternsAcumulatedHeight = 0;

        float initialVel = 3.2f; // starting speed of the platform
        // First trigger heights come from the game's starting height; with a boss time of 70 s the
        // first checkpoint is due after 224 units of patterns.
        float bossTime = GetBossTime(initialGameManagerHeight, 0);
        float rewardTime = GetRewardTime(initialGameManagerHeight,0);
        float videoTime = GetVideoTime(initialGameManagerHeight,0);
        float nextRewardPatternHeight = rewardTime * initialVel;
        float nextCheckPointPatternHeight = bossTime * initialVel;
        float nextVideoPatternHeight = videoTime * initialVel;

        float checkpointProbability = RemoteSettingsManager.instance.checkpointProb;
        float rewardProbability = RemoteSettingsManager.instance.rewardProb;
        float videoProbability = RemoteSettingsManager.instance.videoProb;

        Boolean checkPointSelected = false, videoSelected = false;
        // The video gate compares the clock time at which this height would be reached, at
        // constant speed from now, with the game's next allowed video time.
        System.DateTime generationStartTime = System.DateTime.Now;
        System.DateTime nextVideoDateTime = gm.DateTimeForNextVideo;
        
		for (int i = 0; i < 1024; i++)
		{
            // A checkpoint or boss code ends generation on the next pass, so the list ends with
            // it; otherwise the list stops at 1024 entries.
            if(checkPointSelected)
            {
                return;
            }

            // fake experience is used to increase the spawn of rewards and checkpointss, cause by now we dont use the experience to stop the level parts
            if (currentPatternsAcumulatedHeight > nextRewardPatternHeight)
            {
                if (rewardProbability > UnityEngine.Random.value)
                {
                    selectedPatternsIds.Add(CodeReward);
                    // The next reward is scheduled from the current height, using that height and
                    // its estimated elapsed seconds; at height 320 the elapsed input is 100 s.
                    nextRewardPatternHeight = 
                        GetRewardTime((int)currentPatternsAcumulatedHeight, currentPatternsAcumulatedHeight / initialVel) * initialVel;
                    nextRewardPatternHeight += currentPatternsAcumulatedHeight;
                    rewardProbability = RemoteSettingsManager.instance.rewardProb;
                    fakeExperience = IncreaseExperience(fakeExperience);
                    continue;
                } else if(incrementalProbs)
                {
                    rewardProbability += RemoteSettingsManager.instance.probDelta;
                }
            }
            

            if (currentPatternsAcumulatedHeight > nextCheckPointPatternHeight)
			{
                if (checkpointProbability > UnityEngine.Random.value)
                {
                    switch (checkpointMode)
                    {
                        case CheckpointMode.Boss:
                            selectedPatternsIds.Add(CodeBoss);
                            break;
                        case CheckpointMode.Checkpoint:
                            selectedPatternsIds.Add(CodeCheckpoint);
                            break;
                    }

                    nextCheckPointPatternHeight += currentPatternsAcumulatedHeight;
                    checkPointSelected = true;
                    fakeExperience = IncreaseExperience(fakeExperience);
                    continue;
                } else if (incrementalProbs)
                {
                    checkpointProbability += RemoteSettingsManager.instance.probDelta;
                }
            }

            // At most one video per generated list, and only after the player has reached
            // minStageToVideo checkpoints; noVideoWaitingTime bypasses the clock test but not the
            // probability roll.
            if (!videoSelected && (currentPatternsAcumulatedHeight > nextVideoPatternHeight) 
                && (gm.startingGameState.reachedCheckpoints >= RemoteSettingsManager.instance.minStageToVideo))
            {
                if (generationStartTime.AddSeconds(currentPatternsAcumulatedHeight / initialVel) > nextVideoDateTime
                    || noVideoWaitingTime)
                {
                    if (videoProbability > UnityEngine.Random.value)
                    {
                        selectedPatternsIds.Add(CodeVideo);
                        videoSelected = true;
                        nextVideoPatternHeight = 
                            GetVideoTime((int)currentPatternsAcumulatedHeight, currentPatternsAcumulatedHeight / initialVel) * initialVel;
                        nextVideoPatternHeight += currentPatternsAcumulatedHeight;
                        videoProbability = RemoteSettingsManager.instance.videoProb;
                        fakeExperience = IncreaseExperience(fakeExperience);
                        continue;
                    } else if (incrementalProbs)
                    {
                        videoProbability += RemoteSettingsManager.instance.probDelta;
                    }

                }
       
            }

            // The pick uses fakeExperience, which rises after every entry, so later parts of the
            // list draw from harder windows.
            var newPattern = SelectNewPattern(true);
			currentPatternsAcumulatedHeight += newPattern.patternHeight;
			selectedPatternsIds.Add(newPattern.id);
            fakeExperience = IncreaseExperience(fakeExperience);
        }
    }
    /// <summary>
    /// Takes the next pattern from the active state, spawns a copy and raises the running top by
    /// its height; on a null pattern nothing is placed and the height stays, so a caller's loop
    /// moves on to the following entry.
    /// </summary>
    void CallPatternFromIdList()
    {
        Pattern pat = state.GetNextPattern();
        if (pat == null)
        {
            Debug.LogError("No pattern CallPatternFromIdList(), listIndex: " + idsArrayIndex + ", id: " +
                selectedPatternsIds[idsArrayIndex]);
            return;
        }
        CallPatternFromPool(pat);
        totalPatternHeight += pat.patternHeight;
    }

    void TestDisplay()
    {
        patternDisplayText.text = "pat: " + player.currentPatternName.Replace("p_", string.Empty).Replace("(Clone)",string.Empty);
        experienceText.text = "exp: " + currentExperience;
    }
    /// <summary>
    /// Places up to maxPatterns patterns at start, stopping early once their top is more than 30
    /// units above the camera or the checkpoint is placed.
    /// </summary>
    void InstantiateInitialPatterns()
    {
        activePatterns = new Pattern[maxPatterns];
        for (int i = 0; i < maxPatterns; i++)
        {
            if (checkpointCalled || totalPatternHeight > camTransform.position.y + patternHeightOffset)
            {
                return;
            }
            CallPatternFromIdList();
        }
    }

    /// <summary>
    /// Copies a reference pattern's data onto a pooled instance, flips it at random on each allowed
    /// axis, and has each Position in the reference spawn its element around the same center.
    /// </summary>
    void CallPatternFromPool(Pattern referencePatttern)
    {
        Pattern pooledPattern = patternPrefab.GetPooledInstance<Pattern>();
        pooledPattern.id = referencePatttern.id;
        pooledPattern.gameObject.name = referencePatttern.gameObject.name;
        pooledPattern.patternHeight = referencePatttern.patternHeight;
        pooledPattern.InitializeTriggerValues();
        pooledPattern.yOffset = referencePatttern.yOffset;
        pooledPattern.XSymmetry = referencePatttern.XSymmetry;
        pooledPattern.YSymmetry = referencePatttern.YSymmetry;

        // define flips for each pattern
        Boolean xFlip = false;
        if (pooledPattern.XSymmetry)
        {
             xFlip = UnityEngine.Random.value > 0.5 ? true : false;
        }


        Boolean yFlip = false;
        if (pooledPattern.YSymmetry)
        {
            yFlip = UnityEngine.Random.value > 0.5 ? true : false;
            if (yFlip)
                pooledPattern.yOffset *= -1; // for revert the offset of the flipped pattern
        }
        
        // we dont use the totalheight for the height cause if we flip the pattern we want to localize the childs heights with his center and the center
        float newPatternHeight = totalPatternHeight + (pooledPattern.patternHeight / 2);
        // With the top at 100, height 20 and yOffset 2, the center is 110 and the root goes to
        // 108; a Y flip turns the offset into -2 and moves the root to 112. The x of 4.5 is the
        // axis Position mirrors around with 9 - x.
        pooledPattern.transform.position = new Vector3(4.5f, newPatternHeight - pooledPattern.yOffset, 0f);

        // Positions are read from the reference object, not the pooled copy, and each gets the
        // root height so all children share the same flip center.
        var positionsInPattern = referencePatttern.gameObject.GetComponentsInChildren<Position>();

        int positionsLength = positionsInPattern.Length;

        for (int i = 0; i < positionsLength; i++)
        {
            positionsInPattern[i].InstatntiateGameObjectPrefab(newPatternHeight - pooledPattern.yOffset, true,xFlip, yFlip);
        }
    }

    /// <summary>
    /// Returns a finished pattern to its pool and raises live experience by one step.
    /// </summary>
    public void PatternCompleted(Pattern pattern)
    {
        pattern.ReturnToPool();
        currentExperience = IncreaseExperience(currentExperience);
    }
    
    /// <summary>
    /// Tries the normal window, then the consolation window, and if both are empty returns a random
    /// pattern with no difficulty check; otherwise it picks a candidate index and maps that
    /// candidate's id into patternDB.patterns.
    /// </summary>
    Pattern SelectNewPattern(Boolean useFAkeExperience = false)
    {
        this.SetPatternsWithinExp(useFAkeExperience ? fakeExperience : currentExperience, false);

        if (selectablePatternsCount == 0)
        {
            this.SetPatternsWithinExp(useFAkeExperience ? fakeExperience : currentExperience, true);
        }

        if (selectablePatternsCount == 0)
        {
            return this.GetConsolationPattern();
        } 
        
        int index = GetIndexByRepeatability(selectablePatternsCount);
        
        Pattern selectedPattern = patternDB.patterns[this.selectablePatterns[index].id];
        this.SetRepeatability(selectedPattern, this.selectablePatterns[index].id);
        
        return selectedPattern;
    
    }

    /// <summary>
    /// Clears the shared list before the state refills it, so each call reflects only the given
    /// experience.
    /// </summary>
    void SetPatternsWithinExp(float experenience, Boolean isConsolationPattern)
    {
        selectablePatterns.Clear();
        state.SetPatternsWhitinExp(experenience, isConsolationPattern);
        selectablePatternsCount = selectablePatterns.Count;
    }

    /// <summary>
    /// Draws a random index below the count; when the last pick was not repeatable and there is
    /// more than one candidate, it redraws until the candidate's id differs from lastPatternId.
    /// </summary>
    private int GetIndexByRepeatability(int numberOfPatternsInisideExp)
    {
        int i = UnityEngine.Random.Range(0, numberOfPatternsInisideExp);
        if (!this.isLastPatRepeatable && numberOfPatternsInisideExp > 1) 
        {
            do
            {
                i = UnityEngine.Random.Range(0, numberOfPatternsInisideExp);
            } while (this.lastPatternId == this.selectablePatterns[i].id);
        }
        return i;
    }

    void SetRepeatability(Pattern pat, int id)
    {
        this.isLastPatRepeatable = pat.isRepeatable ? true : false;
        this.lastPatternId = id;
    }

    /// <summary>
    /// Ignores difficulty: returns any database pattern, or with the custom flag a random custom
    /// entry's id mapped into patternDB.patterns.
    /// </summary>
    Pattern GetConsolationPattern()
    {
        Pattern selectedPattern;

        if(!useCustomPatternDataArray)
        {
            
            selectedPattern = patternDB.patterns[UnityEngine.Random.Range(0, patternDB.patterns.Length)];
        }
        else
        {
            selectedPattern = patternDB.patterns[patternDB.customPatternDataArray[UnityEngine.Random.Range(0, patternDB.customPatternDataArray.Length)].id];
        }

        return selectedPattern;
    }

	/// <summary>
	/// Returns the first slot holding an inactive pattern, or 0 when none is found.
	/// </summary>
	int NextPatternIndex()
    {
        for (int i = 0; i < maxPatterns; i++)
        {
            if (activePatterns[i])
            {
                if (!activePatterns[i].gameObject.activeInHierarchy)
                {
                    return i;
                }
            }
        }
        return 0;
    }

    // it is not a multiplicative increase but a fixed increase which is divided into two ranges
    // the first increase is slower and the second faster basically i change the density rate of the high experience
    float IncreaseExperience(float referncedExp)
    {
        // Past expCap the value is pinned to expCap plus the remote range, and the shared
        // patternSelectorRange becomes twice the remote value, widening every later window; a call
        // on either experience value can do this.
        if (referncedExp > RemoteSettingsManager.instance.expCap)
        {
            referncedExp = RemoteSettingsManager.instance.expCap + RemoteSettingsManager.instance.patternSelectorRange;
            this.patternSelectorRange = RemoteSettingsManager.instance.patternSelectorRange * 2;
        }  
        else
        {
            // Values strictly between 15 and 26 use expRate1 and all others use expRate2; with
            // expRate1 at 0.5, 20 becomes 20.5.
            float exp = referncedExp > 15 && referncedExp < 26 ? RemoteSettingsManager.instance.expRate1 : RemoteSettingsManager.instance.expRate2;
            referncedExp += exp;
        }

        return referncedExp;
    }

    public void PrintPoolsSizes()
    {
        PoolsManager.instance.PrintPoolsSizes();
    }

}
