/*
 * Runs one gameplay session: it tracks the best height reached from the camera's rise, plus coins,
 * lives and pause state, and reacts to checkpoints and deaths that other components report. Start
 * copies the flow's game state into startingGameState, and later checkpoint and death handling
 * compares against that snapshot and updates it. At a checkpoint, play either passes to a rewarded
 * ad or the code records stage and high score, saves, and loads the next scene after a delay.
 * PlayerDead takes a life and then shows either the continue panel or the game-over rundown,
 * sending analytics and saving in each case. Pausing sets Time.timeScale, so WaitForSeconds delays
 * freeze while paused but the realtime waits in LoadBuffSelection and UnlockTheme keep running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Awake sets this to the most recently awakened GameManager, so other scripts can reach it
	/// statically.
	/// </summary>
	public static GameManager instance;
	
	[HideInInspector]
	public bool isPlayerAlive;
	
	[HideInInspector]
	public int playerHealth;
	
	[HideInInspector]
	public bool playerHascontrol;
	
    /// <summary>
    /// Start overwrites this from RemoteSettingsManager, so the Inspector value only holds until
    /// then.
    /// </summary>
    public int firstBossTime;

	[HideInInspector]
	public bool isGameStarted;

	public bool accelerometerInput;

	[HideInInspector]
	public bool pause;

	public bool rewardedAds;

	[HideInInspector]
	public bool firstDeath;

	[HideInInspector]
	public bool secondDeath;
	
	[Header("References")]
	public ScoreLinesManager scoreLineManager;
	public Rigidbody2D rb;
    public Transform ballTransform;

	[HideInInspector]
	public int obstacleCount;

	[HideInInspector]
	public int height;

	[HideInInspector]
	public int coins;

	[HideInInspector]
	public int lives;

	[HideInInspector]
	LevelManager levelManager;

	public float timeToReloadLevel;

	public PatternManager patternManager;

	public SkinDB skinDb;

	const string KeyHeightHighScore = "HeightHighScore";

	public GameStateManager gStateManager;
	
	public float timeToDisplayCheckpointPanel;

	public UIManager ui;
	
	/// <summary>
	/// Offset added to the camera-derived height. Start also adds DevelopmentControl's fake
	/// starting height to it.
	/// </summary>
	[HideInInspector]public int initialHeight;
    [HideInInspector]
	public int deltaHeightScore;
	
	public BallInput ballInput;

	public AdsManager adsManager;

	public CameraMovement cameraScript;

	/// <summary>
	/// Earliest time another in-game video is meant to be offered. GivePlayerAReward pushes it
	/// forward.
	/// </summary>
	public DateTime DateTimeForNextVideo;

    /// <summary>
    /// Multiplies every amount passed to IncreaseCoinScore.
    /// </summary>
    public int scoreMultiplier = 1;

    /// <summary>
    /// Time since level load at the moment SwipeToStart ran. Every elapsed-play time subtracts it.
    /// </summary>
    [HideInInspector] public float userStartTime;

	[Header("Scene Laoding Times")]
	public float timeToLoadBuffSelection;

	[HideInInspector]public int sessionEarnedTickets;
	public int sessionUnlockedSkins;
    /// <summary>
    /// Set by ReachedRewardVideo. GivePlayerAReward, ComeBackFromVideo and
    /// DisableVideoCheckpointEffector dereference it, so they expect ReachedRewardVideo to have run
    /// first.
    /// </summary>
    Checkpoint lastActivatedVideoCheckponit;
    /// <summary>
    /// Start overwrites this from a remote setting.
    /// </summary>
    public int minSecondsBetweenVideos = 200;
    public float timeToDisplayStageComplete = 2f;
    [Header("Rate Us")]
    public int rateUsTreshold = 200;
    public int rateUsMinCheckpoint = 1;

    /// <summary>
    /// Start copies the flow's game state into this. Death handling accumulates run time and max
    /// height here, then saves it.
    /// </summary>
    public GameState startingGameState;

    [HideInInspector]
    public bool waitingAfterVideo;

    bool isAnyPanelActive;
    bool isMobile = true;
    /// <summary>
    /// Set only by a stage-completing checkpoint. After that, neither pause panel method does
    /// anything.
    /// </summary>
    bool checkpointReached;

    public enum RateUsCaller
    {
        DeadPlayer,
        Checkpoint,
    }

    /// <summary>
    /// Unpausing comes first because ComeBackFromVideo waits in scaled time, which stands still at
    /// timeScale 0. The cooldown then starts from now, for example 200 seconds later with the
    /// default.
    /// </summary>
    internal void GivePlayerAReward()
    {
        PausePanelPauseOff();
        StartCoroutine(ComeBackFromVideo());
        lastActivatedVideoCheckponit.GivePlayerAReward();
        DateTimeForNextVideo = DateTime.Now.AddSeconds(minSecondsBetweenVideos);
    }

   

    /// <summary>
    /// Uses the same resume path as GivePlayerAReward, but gives no reward and leaves the video
    /// cooldown unchanged.
    /// </summary>
    internal void ContinueGameAfterAdsFailedToShow()
    {
        PausePanelPauseOff();
        StartCoroutine(ComeBackFromVideo());
    }

    /// <summary>
    /// The checkpoint's comeback behaviour runs immediately, while player control returns only
    /// after adsManager.waitAfterComeback seconds of game time.
    /// </summary>
    IEnumerator ComeBackFromVideo()
    {
        lastActivatedVideoCheckponit.ComeBakcFromVideoReward();
        yield return new WaitForSeconds(adsManager.waitAfterComeback);
        playerHascontrol = true;
    }

    private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Reads the RemoteSettingsManager, DevelopmentControl and FlowSingleton instances, so those
	/// must already be set up.
	/// </summary>
	void Start()
	{
		firstBossTime = RemoteSettingsManager.instance.firstBossTime;
        minSecondsBetweenVideos = RemoteSettingsManager.instance.minSecondsBetweenGameVideos;
		levelManager = FindObjectOfType<LevelManager>();
		ballInput.GetComponent<BallInput>();
		cameraScript = CameraMovement.instance;
		isPlayerAlive = true;
		playerHascontrol = true;
		// Static flag that stays false until SwipeToStart, which therefore reacts only once per
		// level.
		CameraMovement.isLevelStartedAndRunning = false;

		isGameStarted = false;
		pause = false;
		// Time.timeScale is global and survives scene loads, so a pause left at 0 would otherwise
		// carry into this level.
		Time.timeScale = 1f;
		// A zero amount notifies ItemsManager without changing coins or the text.
		IncreaseCoinScore(0);
		ui.livesText.text = "x" + lives.ToString();
		ui.coinScoreDisplay.text = "x" + coins.ToString();
		DateTimeForNextVideo = FlowSingleton.GetTimeForNextVideo(RemoteSettingsManager.instance.minSecondsBetweenGameVideos);

		initialHeight += DevelopmentControl.instance.fakeStartingHeight;
		scoreLineManager.InstantiateLocalHighScoreLine(initialHeight);

		if(initialHeight > 0)
		{
			ui.startingHeightDisplay.text = initialHeight + " m";
		}
		else
		{
			ui.startingHeightDisplay.text = string.Empty;
		}
        // Stage numbers start at one: with 2 reached checkpoints this reads "Stage 3".
        ui.stageDisplay.text = "Stage " + (FlowSingleton.instance.gameState.reachedCheckpoints + 1);
		startingGameState = new GameState(FlowSingleton.instance.gameState);
	}

	void Update()
	{
		// Once dead, or after a checkpoint sets stopUpdatingUiScore, the height stays frozen and
		// the pause keys are ignored.
		if (isPlayerAlive && !stopUpdatingUiScore)
		{
			UpdateHeightScore();
			PauseOnEscKey();
		}
	}

	void PauseOnEscKey()
	{
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)|| Input.GetKeyDown(KeyCode.Home))
		{
			TogglePause();
		}
	}

	internal void IncreaseLives(int _lives = 1)
	{
		lives += _lives;
		ui.livesText.text = "x" + lives.ToString();
	}

	internal void IncreaseTickets()
	{
		sessionEarnedTickets += 1;
	}

	void UpdateHeightScore()
	{
		// The camera y is truncated, then 8 is subtracted. For example, initialHeight 100 and
		// camera y 20.7 give 100 + 20 - 8 = 112.
		int currentHeight = initialHeight + (int)Camera.main.transform.position.y - 8;
		// Keeps the maximum, so the display never drops when the camera moves down.
		if (currentHeight > height)
		{
			height = currentHeight;
		}

		ui.heightText.text = height.ToString() + " m";
	}

	internal void CollectedUnlockSkin()
	{
		sessionUnlockedSkins++;
	}

	internal void CollectedReward(InGameRewardsType type)
	{
		switch (type)
		{
			case InGameRewardsType.SpecialItem:
				break;
			case InGameRewardsType.UnlockSkin:
				break;
			case InGameRewardsType.Heart:
				break;
			case InGameRewardsType.Tickets:
				break;
			case InGameRewardsType.Coins:
				break;
			case InGameRewardsType.EarlyCheckpoint:
				break;
		}
	}

	/// <summary>
	/// Hides the start prompt and tutorial, marks the level running and starts the play timer.
	/// Later calls do nothing because the static flag is now set.
	/// </summary>
	public void SwipeToStart()
	{
		if (!CameraMovement.isLevelStartedAndRunning)
		{
			Fader fader = ui.startInstructionsButton.GetComponent<Fader>();
			fader.Fade(Fader.FadeStatus.FadeOut, 0f);
            ui.fingerFader.Fade(Fader.FadeStatus.FadeOut, 0f);
            for (int i = 0, length = ui.dottedLineFader.Length; i < length; i++)
            {
                ui.dottedLineFader[i].Fade(Fader.FadeStatus.FadeOut, 0f);
            }
            StartCoroutine(DisableTutorial());
            CameraMovement.isLevelStartedAndRunning = true;
			
			isGameStarted = true;
            userStartTime = Time.timeSinceLevelLoad;
			// The button is destroyed half a second after its fade-out ends.
			Destroy(ui.startInstructionsButton, fader.duration+0.5f);
		}
	}

	/// <summary>
	/// Waits for the finger fade to finish in scaled time, then hides the tutorial.
	/// </summary>
	IEnumerator DisableTutorial()
	{
		yield return new WaitForSeconds(ui.fingerFader.duration);
		ui.tutorial.SetActive(false);
	}

	/// <summary>
	/// ItemsManager is notified on every call, even with amount 0. For example, amount 5 with
	/// multiplier 2 adds 10 coins. The text updates only for nonzero amounts.
	/// </summary>
	public void IncreaseCoinScore(int amount = 0)
	{
		ItemsManager.instance.CoinEarned();
		coins += amount * scoreMultiplier;
		if (amount != 0)
			ui.coinScoreDisplay.text = ("x" + coins);
	}

    /// <summary>
    /// Stops the camera and removes control. A Reward checkpoint with rewardInSameScene goes to the
    /// ad flow; every other case completes the stage.
    /// </summary>
    internal void ReachedCheckpoint(CheckpointType checkpointType, Checkpoint activatedCheckpoint)
    {
        cameraScript.TS_StopCamera();
        waitingAfterVideo = true;
        playerHascontrol = false;
        if (adsManager.rewardInSameScene && checkpointType == CheckpointType.Reward)
            ReachedRewardVideo(activatedCheckpoint);
        else
        {
            StartCoroutine(DisplayStageCompleteAndFinalHeight());

            playerHascontrol = false;
            // Freezes the height display and pause keys through Update, and checkpointReached
            // blocks the pause panels.
            stopUpdatingUiScore = true;
            checkpointReached = true;

            SendChecpointReachedData();

			// Both conditions must hold. For example, with 2 reached checkpoints and maxStage 2,
			// stage 3 exceeds 2, and a theme must also be available at index 3 plus
			// themeIndexOffset.
			bool newMaxStage = startingGameState.reachedCheckpoints + 1 > FlowSingleton.instance.playerData.maxStage && UnlockColorTheme.instance.IsNewThemeAvailable((startingGameState.reachedCheckpoints + 1) + ColorThemeManager.instance.themeIndexOffset);
			bool newHighscore = IsNewHighScore(height);

			if (newMaxStage)
			{
				FlowSingleton.instance.playerData.maxStage = startingGameState.reachedCheckpoints + 1;
				newMaxStage = true;
			}

			if(newHighscore)
			{
				FlowSingleton.instance.playerData.localHighScore = height;
				gStateManager.gameState.isHeightNewRecord = true;
				newHighscore = true;
			}

			// Player data is saved only when the stage or the high score changed.
			if(newMaxStage || newHighscore)
			{
				SaveLoadManager.SavePlayerData(FlowSingleton.instance.playerData);
			}
	
            gStateManager.SaveGameStateOnCheckpoint(gStateManager.gameState.saveId);
            skinDb.UpdateUnlockableData(height, sessionUnlockedSkins);

            // UnlockTheme waits the same realtime delay as LoadBuffSelection. This branch does not
            // start the buff selection load itself.
            if (newMaxStage)
                StartCoroutine(UnlockTheme((FlowSingleton.instance.playerData.maxStage) + ColorThemeManager.instance.themeIndexOffset));
            else
                StartCoroutine(LoadBuffSelection(timeToLoadBuffSelection));
        }
    }

    private void SendChecpointReachedData()
    {
        // checkpointId starts at one. time counts from the swipe. lifeCoins is the coins gained
        // since the start snapshot.
        CheckpointDTO dto = new CheckpointDTO()
        {
            checkpointId = (startingGameState.reachedCheckpoints + 1),
            time = Time.timeSinceLevelLoad - userStartTime,
            height = this.height,
            exp = patternManager.currentExperience,
            absoluteCoins = this.coins,
            lifeCoins = this.coins - startingGameState.coins
        };
        CustomAnalyticsManager.CheckpointReached(dto);
    }

    IEnumerator UnlockTheme(int id)
    {
		yield return new WaitForSecondsRealtime(timeToLoadBuffSelection);
		UnlockColorTheme.instance.UnlockTheme(id);
    }

    /// <summary>
    /// Waits in scaled time, after the camera has stopped, before fading in the stage banner and
    /// final height.
    /// </summary>
    IEnumerator DisplayStageCompleteAndFinalHeight()
    {
        yield return new WaitForSeconds(timeToDisplayStageComplete);
        ui.stageCompleteDisplay.gameObject.SetActive(true);
        ui.stageCompleteDisplay.text = "Stage " + (startingGameState.reachedCheckpoints + 1).ToString() + "\ncomplete";
        ui.stageCompleteFader.Fade(Fader.FadeStatus.FadeIn, 0.2f);

        ui.finalHeightDisplay.gameObject.SetActive(true);
        ui.finalHeightDisplay.text = this.height.ToString() + " m";
        ui.finalHegihtFader.Fade(Fader.FadeStatus.FadeIn, 0.2f);
    }

    public void ReachedRewardVideo(Checkpoint activatedCheckpoint)
    {
        lastActivatedVideoCheckponit = activatedCheckpoint;
        playerHascontrol = false;
        StartCoroutine(ShowRewardCheckpointPanel());
    }

    public void DisableVideoCheckpointEffector()
    {
        lastActivatedVideoCheckponit.pointEffector.enabled = false;
    }

    /// <summary>
    /// Delays in scaled time, then hands over to the ads manager.
    /// </summary>
    IEnumerator ShowRewardCheckpointPanel()
    {
        yield return new WaitForSeconds(timeToDisplayCheckpointPanel);
        adsManager.ShowAdsFromGamePlay();
    }

    public IEnumerator LoadBuffSelection(float time)
	{
        yield return new WaitForSecondsRealtime(time);

        levelManager.LoadLevel("Buff Selection");
	}

    bool stopUpdatingUiScore;

    /// <summary>
    /// Coroutine that starts after a 0.2 s scaled delay. It takes a life and updates the snapshot's
    /// max height and accumulated run time before branching.
    /// </summary>
    public IEnumerator PlayerDead(string currentPatternName)
	{
        yield return new WaitForSeconds(0.2f);
        ui.inGameUICanvas.SetActive(false);
        ui.bigPanel.SetActive(true);
        isAnyPanelActive = true;
        lives--;
		ui.livesText.text = "x" + lives.ToString();
		isPlayerAlive = false;

        if (height > startingGameState.maxGameRunHeight)
        {
            startingGameState.maxGameRunHeight = height;
        }

        startingGameState.accumulativeGameRunTime += Time.timeSinceLevelLoad - userStartTime;

        // The rate-us check runs before GameOverRunDown because that method stores a new high
        // score, after which IsNewHighScore would return false.
        if (lives <= 0)
		{
            ShowRateUsButton(RateUsCaller.DeadPlayer, true);
			// The run's coins are banked here. CoinCountAnimation subtracts them again to show the
			// previous total.
			FlowSingleton.instance.playerData.starCoin += coins;
			GameOverRunDown();

            SendPlayerDeadData(currentPatternName);
            SendGameOverData();
            SaveGameAfterDeath(true);
        }
		else
		{
            ShowRateUsButton(RateUsCaller.DeadPlayer, false);
			ui.ShowPlayerDeadPanel();
			DisplayDeadPlayerPanelInfo();
            SendPlayerDeadData(currentPatternName);
            SaveGameAfterDeath(false);
        }
	}

    private void SendGameOverData()
    {
        // usedLives adds one to count the life just lost.
        GOverDTO dto = new GOverDTO()
        {
            finalTime = startingGameState.accumulativeGameRunTime,
            finalHeight = this.height,
            finalExp = patternManager.currentExperience,
            finalCoins = this.coins,
            checkpointCount = startingGameState.reachedCheckpoints,
            usedLives = startingGameState.usedLives + 1
        };
        CustomAnalyticsManager.GameOver(dto);
    }

    private void SendPlayerDeadData(string currentPatternName)
    {
        int deadlyPatternIndex;
        try
        {
            // Drops the first four characters and parses the rest, so "xxxx12" gives 12. A null
            // name, a name shorter than four characters, or non-digits throws, is caught and
            // yields -1.
            deadlyPatternIndex = int.Parse(currentPatternName.Remove(0, 4));
        }
        catch (Exception)
        {
            Debug.LogError("Invalid Pattern Name: " + currentPatternName);
            deadlyPatternIndex = -1;
        }

        DeadPlayerDTO dto = new DeadPlayerDTO()
        {
            lifeTime = Time.timeSinceLevelLoad - userStartTime,
            lifeCoins = this.coins - startingGameState.coins,
            startingHeight = startingGameState.height,
            endHeight = this.height,
            deadlyPattern = deadlyPatternIndex,
            patterns = patternManager.instatiatedPatterns,
        };
        CustomAnalyticsManager.PlayerDead(dto);
    }

    /// <summary>
    /// Never shows once the player has rated. On death it needs height above rateUsTreshold and
    /// enough checkpoints. It then shows on a new high score; otherwise it shows with 50% chance
    /// when height exceeds 60% of the best. For example, best 500 and height 350 gives a coin flip.
    /// gameOver picks which panel appears.
    /// </summary>
    private void ShowRateUsButton(RateUsCaller caller, bool gameOver)
    {
        if (FlowSingleton.instance.playerData.ratedGame)
        {
            return;
        }
        else if (caller == RateUsCaller.DeadPlayer)
        {
            if (height > rateUsTreshold && FlowSingleton.instance.gameState.reachedCheckpoints >= rateUsMinCheckpoint)
            {
                if (IsNewHighScore(this.height))
                {
                    if (gameOver)
                    {
                        ui.rateusPanelGameOver.SetActive(true);
                    }
                    else
                    {
                        ui.rateusPanelDeadPlayer.SetActive(true);
                    }
                }
                else if (this.height > FlowSingleton.instance.playerData.localHighScore * .6f && UnityEngine.Random.value < .5f)
                {
                    if (gameOver)
                    {
                        ui.rateusPanelGameOver.SetActive(true);
                    }
                    else
                    {
                        ui.rateusPanelDeadPlayer.SetActive(true);
                    }
                }
            }
        }
        else
        {
            if (FlowSingleton.instance.gameState.reachedCheckpoints >= rateUsMinCheckpoint)
            {
                if (gameOver)
                {
                    ui.rateusPanelGameOver.SetActive(true);
                }
                else
                {
                    ui.rateusPanelDeadPlayer.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// On game over, saves player data and deletes the saved run. Otherwise it saves the snapshot
    /// so the run can continue.
    /// </summary>
    private void SaveGameAfterDeath(bool gameOver)
    {
        if (gameOver)
        {
            SaveLoadManager.SavePlayerData(FlowSingleton.instance.playerData);
            gStateManager.DeleteSavedGame(gStateManager.gameState.saveId);
        }
        else
        {
            gStateManager.SaveGameStateOnDeath(startingGameState);
        }

        skinDb.UpdateUnlockableData(height, sessionUnlockedSkins);
    }

    /// <summary>
    /// Performs the same save steps as SaveGameAfterDeath, after a 0.3 s scaled delay.
    /// </summary>
    IEnumerator DisplayDeadPlayerPanel(bool gameOver)
	{
        yield return new WaitForSeconds(.3f);


        if(gameOver)
		{
			SaveLoadManager.SavePlayerData(FlowSingleton.instance.playerData);
            gStateManager.DeleteSavedGame(gStateManager.gameState.saveId);
        }
		else
		{
			gStateManager.SaveGameStateOnDeath(startingGameState);
		}

		skinDb.UpdateUnlockableData(height, sessionUnlockedSkins);
	}

	/// <summary>
	/// The high-score panel shows if a record was set earlier in the run, flagged on the snapshot,
	/// or is set now.
	/// </summary>
	void GameOverRunDown()
	{
		ui.ShowGameOverPanel();
		DisplayFinalTime();

		if (startingGameState.isHeightNewRecord || IsNewHighScore(height))
		{
			if (IsNewHighScore(height))
				StoreAndPostNewLocalHighScore();
			ui.highscorePanel.SetActive(true);
			ui.maxGameRunHeightNoHighScore.gameObject.SetActive(false);
			ui.maxGameRunHeightWithHighScore.text = "Max: " + startingGameState.maxGameRunHeight + "m";
		}
		else
		{
			ui.highscorePanel.SetActive(false);
			ui.maxGameRunHeightNoHighScore.gameObject.SetActive(true);
			ui.maxGameRunHeightNoHighScore.text = "Max: " + startingGameState.maxGameRunHeight + "m";
		}

		StartCoroutine(CoinCountAnimation());
    }

    /// <summary>
    /// After 2 s the run coins drain to 0 while the total climbs, over 3 s of scaled time with
    /// QuadIn easing. For example, 50 run coins and starCoin 250 animate the total from 200 to 250.
    /// The final values are written after the loop because the last frame's fraction can be below
    /// 1.
    /// </summary>
    IEnumerator CoinCountAnimation()
    {
		int gameRunCoins = coins;
		int totalCoins = FlowSingleton.instance.playerData.starCoin - gameRunCoins;

		float animationBaseTime = 3;
		float animationTime = 0;

		ui.gameRunCoins.text = "x" + gameRunCoins;
		ui.totalCoinScore.text = "x" + totalCoins;
		yield return new WaitForSeconds(2);

		while(animationTime < animationBaseTime)
        {
			int gameRunDisplay = (int)Easing.Lerp(Easing.EaseMode.QuadIn, gameRunCoins, 0, animationTime / animationBaseTime);
			int totalDisplay = (int)Easing.Lerp(Easing.EaseMode.QuadIn, totalCoins, totalCoins + gameRunCoins, animationTime / animationBaseTime);

			ui.gameRunCoins.text = "x" + gameRunDisplay;
			ui.totalCoinScore.text = "x" + totalDisplay;

			animationTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		ui.gameRunCoins.text = "x" + 0;
		ui.totalCoinScore.text = "x" + (totalCoins + gameRunCoins);
    }

	/// <summary>
	/// For example, 3725.4 seconds formats as "01:02:05".
	/// </summary>
	void DisplayFinalTime()
	{
		TimeSpan time = TimeSpan.FromSeconds(startingGameState.accumulativeGameRunTime);
		string convertedTime = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
		ui.finalTimeDisplay.text = "Time: " + convertedTime + "s";
	}

	public void LoadTryYourLuckButton()
    {
		levelManager.LoadLevel("TryYourLuck");
    }

	/// <summary>
	/// StoreAndPostNewLocalHighScore clears highScoreText, so the "NEW HIGHSCORE!" text must be
	/// written after it.
	/// </summary>
	void DisplayDeadPlayerPanelInfo()
	{
		ui.gameOverCurrentScoreText.gameObject.SetActive(true);
		ui.highScoreText.gameObject.SetActive(true);
		ui.gameOverCurrentScoreText.text = height.ToString() + " m";
		if (IsNewHighScore(this.height))
		{
			StoreAndPostNewLocalHighScore();
			ui.highScoreText.text = "NEW HIGHSCORE!";
		}
		else
		{
			ui.highScoreText.text = "best: " + FlowSingleton.instance.playerData.localHighScore.ToString() + " m";
		}
	}

	/// <summary>
	/// Saves the new best, flags the snapshot so a later game over shows the high-score panel, and
	/// reports the score to the leaderboard.
	/// </summary>
	void StoreAndPostNewLocalHighScore()
	{
		FlowSingleton.instance.playerData.localHighScore = height;
		startingGameState.isHeightNewRecord = true;
		SaveLoadManager.SavePlayerData(FlowSingleton.instance.playerData);
		ui.highScoreText.text = string.Empty;
		PostHeightHighScoreToLeaderboards(height);
	}

	void PostHeightHighScoreToLeaderboards(int heightScore)
	{
		LeaderboardsController.ReportScore(heightScore);
	}

	void ReloadScene()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	/// <summary>
	/// Only a strictly greater height counts, so equalling the best is not a new high score.
	/// </summary>
	bool IsNewHighScore(int currentHeight)
	{
		int currentLocalHighScore = FlowSingleton.instance.playerData.localHighScore;
		if (currentHeight > currentLocalHighScore)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Inside this method pause is the parameter, not the field, so the panel opens when Unity
	/// reports the app resuming with pause false. It also requires no blocking panel and a started
	/// game.
	/// </summary>
	public void OnApplicationPause(bool pause)
	{
		if (!ui.gameOverPanel.activeInHierarchy && !ui.playerDeadPanel.activeInHierarchy && !ui.checkpointPanel.activeInHierarchy && !ui.pausePanel.activeInHierarchy && isMobile && !pause && isGameStarted)
		{
			PausePanelPauseOn();
		}
	}

	/// <summary>
	/// Here pause is the field, so the panel opens on a focus event only while the game is
	/// unpaused, no blocking panel is up and the game has started.
	/// </summary>
	public void OnApplicationFocus(bool focus)
	{
		if (!ui.gameOverPanel.activeInHierarchy && !ui.playerDeadPanel.activeInHierarchy && !ui.checkpointPanel.activeInHierarchy && !ui.pausePanel.activeInHierarchy && isMobile && !pause && isGameStarted)
		{
			PausePanelPauseOn();
		}
	}

	public void TogglePause()
	{

		AudioSoundManager.instance.Play(AudioId.pauseClick);

		if (!pause)
		{
			PausePanelPauseOn();
		}
		else if (pause)
		{
			PausePanelPauseOff();
		}
	}

	/// <summary>
	/// Does nothing after death or a stage-completing checkpoint. The reward-video path never sets
	/// checkpointReached, so GivePlayerAReward can still unpause.
	/// </summary>
	void PausePanelPauseOff()
	{
        if(isPlayerAlive && !checkpointReached)
        {
            ui.pausePanel.SetActive(false);
            ui.bigPanel.SetActive(false);
            PauseOff();
        }
	}

	void PausePanelPauseOn()
	{
		if (isPlayerAlive && !checkpointReached)
		{
			ui.pausePanel.SetActive(true);
			ui.bigPanel.SetActive(true);
			PauseOn();
		}
	}

	/// <summary>
	/// Skips the panels and the alive and checkpoint checks. Unpausing also hides the ad messages.
	/// </summary>
	public void ToggleRewardVideoPause()
	{
		if (!pause)
		{
			PauseOn();
		}
		else if (pause)
		{
			adsManager.adsMessage.gameObject.SetActive(false);
			adsManager.AdsErroMessge.gameObject.SetActive(false);
			PauseOff();
		}
	}

	void PauseOff()
    {
		MusicPlayer.instance.SetNormalLevel();
		Time.timeScale = 1;
		pause = false;
		ballInput.enabled = true;
	}

	/// <summary>
	/// timeScale 0 freezes physics and every scaled wait. Disabling ballInput blocks input, and the
	/// pause content is shown in place of the colour-change content.
	/// </summary>
	void PauseOn()
    {
		MusicPlayer.instance.SetPauseLevel();
		Time.timeScale = 0;
		pause = true;
		ballInput.enabled = false;

		ui.pauseContent.SetActive(true);
		ui.colorChangeContent.SetActive(false);
	}
}
