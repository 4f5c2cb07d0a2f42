/*
 * Drives the game through the static Play host with typed commands ("wait", "click", "key", "ad",
 * "swipe"). After each job a player can start from the menus, it checks the scene name, on-screen
 * texts, saved data and printed output. Most tests call FirstLaunch to use up the first-launch
 * path, write saved data with SavePlayer or SaveSlot, then call Relaunch so the start menu reads
 * that data. Tests share static state such as Play, GameManager.instance and the saved files, and
 * the assembly runs them one at a time. Each test ends with NoFaults, which scans all output
 * gathered so far.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test per menu-side job, each started where a player starts it and driven by the typed commands.
public class MenuJobTests
{
	// first launch: the splash goes straight into a new game
	internal static void FirstLaunch()
	{
		Play.Start();
		// 3.5 seconds of game time covers the splash and the scene load; the launch test shows the
		// splash still up after 1 s and the game scene after 3.5 s.
		Play.Do("wait 3.5");
		Assert.Equal("Level 03", Play.Scene);
	}

	// a later launch: the splash moves on to the start menu
	internal static void Relaunch()
	{
		// The start menu only comes up when an earlier session has already cleared the first-time
		// flag, so callers run FirstLaunch (or leave the splash by key) before this.
		Play.Restart();
		Play.Do("wait 3.5");
		Assert.Equal("_StartMenu", Play.Scene);
	}

	internal static void SavePlayer(Action<PlayerGameData> change)
	{
		// Load, change, save: fields the callback does not touch keep their saved values, and the
		// change must come before Relaunch for the menu to read it.
		PlayerGameData data = SaveLoadManager.LoadPlayerData();
		change(data);
		SaveLoadManager.SavePlayerData(data);
	}

	// the slot a previous session left
	internal static GameState SaveSlot(int lives, int coins, int height, int checkpoints)
	{
		// Written to slot 1, which the load menu shows as Slot1 and the Play button continues
		// from. The state is returned so a caller can change it and save it again.
		GameState s = new GameState { saveId = 1, lives = lives, coins = coins, height = height, reachedCheckpoints = checkpoints };
		SaveLoadManager.Save(s, 1);
		return s;
	}

	// start the run and let the camera leave the ball behind
	internal static void DieByFalling()
	{
		Play.Do("click StartInstructionsButton");
		// At most 30 one-second waits, stopping as soon as the ball is dead; the assert fails the
		// test if the ball is still alive after 30 s.
		for (int i = 0; i < 30 && GameManager.instance.isPlayerAlive; i++)
			Play.Do("wait 1");
		Assert.False(GameManager.instance.isPlayerAlive);
		// Half a second more before callers read the dead-screen texts and the saved slot.
		Play.Do("wait 0.5");
	}

	// nothing thrown on the way (the host and the engine print what they catch)
	internal static void NoFaults()
	{
		// Play.Output keeps everything printed since Start, so this covers the whole test, not
		// only its last step.
		Assert.DoesNotContain("Exception:", Play.Output);
		Assert.DoesNotContain("error in '", Play.Output);
	}

	static int Count(string text, string part)
	{
		// Escaping makes brackets match literally; "[leaderboard]" would otherwise be read as a
		// character class.
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	[Fact]
	public void Launch_FirstTimeIntoTheGame_LaterToTheStartMenu()
	{
		Play.Start();
		// After 1 s the splash is still showing; 2.5 s more brings the total to 3.5 s, past the
		// splash.
		Play.Do("wait 1");
		Assert.Equal("SplashScreen", Play.Scene);
		Play.Do("wait 2.5");
		Assert.Equal("Level 03", Play.Scene);
		Assert.Equal("Stage 1", Play.Text("StageText"));
		Assert.False(SaveLoadManager.LoadPlayerData().firstTime);
		Relaunch();
		NoFaults();
	}

	[Fact]
	public void NewGame_FromPlayWithAnEmptySlot()
	{
		FirstLaunch();
		Relaunch();
		// Each "wait 1.5" after a scene-changing click gives the scene switch time to finish
		// before the next assertion.
		Play.Do("click PlayButton", "wait 1.5");
		Assert.Equal("Load Out", Play.Scene);
		Play.Do("click StartButton", "wait 1.5");
		Assert.Equal("Level 03", Play.Scene);
		Assert.Equal("Stage 1", Play.Text("StageText"));
		// A new game starts with 3 lives and 0 coins.
		Assert.Equal("x3", Play.Text("LivesText"));
		Assert.Equal("x0", Play.Text("CoinsText"));
		NoFaults();
	}

	[Fact]
	public void Continue_LoadMenuShowsTheSlot_AndTheGameStartsFromIt()
	{
		FirstLaunch();
		GameState s = SaveSlot(2, 40, 250, 2);
		// SaveSlot already wrote the slot once; this marks one bottom bar and saves again so the
		// slot carries it.
		s.activeBottomBars[14] = true;
		SaveLoadManager.Save(s, 1);
		Relaunch();
		Play.Do("click LoadMenuButton", "wait 1.5");
		Assert.Equal("Load Menu", Play.Scene);
		Assert.Equal("Save Slot 1", Play.Text("Slot1Name"));
		Assert.Equal("Height: 250 meters", Play.Text("Slot1Height"));
		Assert.Equal("x2", Play.Text("Slot1Lives"));
		Assert.Equal("x40", Play.Text("Slot1Coins"));
		LoadButton slot = Play.Find<LoadButton>();
		Assert.True(slot.activeBottomBars[14].gameObject.activeSelf);
		Assert.False(slot.activeBottomBars[0].gameObject.activeSelf);

		Play.Do("click Slot1Button", "wait 1.5");
		Assert.Equal("Level 03", Play.Scene);
		Assert.Equal("x2", Play.Text("LivesText"));
		Assert.Equal("x40", Play.Text("CoinsText"));
		// The stage is one more than the checkpoints reached: 2 checkpoints in the slot gives
		// "Stage 3", a new game with 0 gives "Stage 1".
		Assert.Equal("Stage 3", Play.Text("StageText"));
		Assert.Equal("250 m", Play.Text("StartingHeightText"));
		Assert.Equal("250 m", Play.Text("HeightText"));
		BottomBarManager bars = Play.Find<BottomBarManager>();
		Assert.True(bars.rawBottomBars[14].activeSelf);
		// Exactly one raw bar is active, the one saved as active in the slot.
		Assert.Equal(1, bars.rawBottomBars.Count(b => b.activeSelf));
		NoFaults();
	}

	[Fact]
	public void BuffSelection_TheChosenBuffIsInTheNextStage()
	{
		FirstLaunch();
		SavePlayer(d => d.maxStage = 1); // stage 1 was reached before: no theme to unlock
		Relaunch();
		Play.Do("click PlayButton", "wait 1.5", "click StartButton", "wait 1.5", "click StartInstructionsButton", "wait 1");
		GameManager.instance.ReachedCheckpoint(CheckpointType.Checkkpoint, null); // what the checkpoint calls
		Play.Do("wait 3.5");
		Assert.Equal("Buff Selection", Play.Scene);

		AvailableBuff[] offers = Play.Find<BuffManager>().availableBuffs;
		// A coin offer is picked when there is one, so the exact coin amounts below get checked;
		// otherwise the first offer is taken. Button and text names count from 1, hence pick + 1.
		int pick = Array.FindIndex(offers, b => b.type == BuffType.Coin);
		if (pick < 0) pick = 0;
		AvailableBuff chosen = offers[pick];
		Assert.Equal(chosen.explanation, Play.Text("Buff" + (pick + 1) + "Text"));
		Play.Do("click Buff" + (pick + 1) + "Button", "wait 1.5");
		// The two offers not picked, in their order. With pick = 1 they are 0 and 2, printed as
		// Rejected Buff 1 and Rejected Buff 2, with rank -1 for a coin buff and 0 otherwise; the
		// closing brace pins the end of the event.
		int[] rejected = Enumerable.Range(0, 3).Where(i => i != pick).ToArray();
		Assert.Contains(string.Join(", ", rejected.Select((r, n) => "Rejected Buff " + (n + 1) + " Id=" + CustomAnalyticsManager.GetBuffType(offers[r])
			+ ", Rejected Buff " + (n + 1) + " Rank=" + (offers[r].type == BuffType.Coin ? -1 : 0))) + "}", Play.Output);

		Assert.Equal("Level 03", Play.Scene);
		// One checkpoint moves the game from stage 1 to stage 2.
		Assert.Equal("Stage 2", Play.Text("StageText"));
		if (chosen.type == BuffType.Coin)
		{
			Assert.Equal("50 free coins", chosen.explanation); // baseCoinBuff 50 x one checkpoint
			Assert.Equal("x50", Play.Text("CoinsText"));
		}
		else
		{
			// A non-coin buff leaves exactly one item at rank 1; its index names both the
			// DoubleTapItem and the label of that item's button.
			int[] ranks = FlowSingleton.instance.gameState.unlockedItemsRank;
			Assert.Equal(1, ranks.Sum());
			int item = Array.IndexOf(ranks, 1);
			Assert.Equal(((DoubleTapItem)item).ToString(), Play.Text("ItemButton" + item + "Label"));
		}
		NoFaults();
	}

	[Fact]
	public void ChangeSkin_BuyWithBankedCoins_SelectAndTheBallWearsIt()
	{
		Play.Start();
		Play.Do("wait 0.5", "key Escape", "wait 4"); // the splash left for the start menu: no game played yet
		Assert.Equal("_StartMenu", Play.Scene);
		SavePlayer(d => d.starCoin = 60);
		Relaunch();
		// Both the first and second ball skins get the same particle prefab, so a preview that did
		// not drop the old skin's particles would show two Glow children.
		ParticleSystem glow = Kit.Prefab("Glow").AddComponent<ParticleSystem>();
		Assets.skinDB.ballSkins[0].pSystem1 = glow;
		Assets.skinDB.ballSkins[1].pSystem1 = glow;
		Play.Do("click SkinsButton", "wait 1.5");
		Assert.Equal("Change Skin", Play.Scene);
		Assert.Equal("60", Play.Text("CoinsText"));
		Assert.Equal("1/4", Play.Text("BallIndexText"));

		Play.Do("click NextBallButton");
		Assert.Equal("2/4", Play.Text("BallIndexText"));
		// the preview ball keeps one particle object, the new skin's
		Transform dummy = Play.Find<SkinDisplayDummy>().transform;
		Assert.Single(Enumerable.Range(0, dummy.childCount), i => dummy.GetChild(i).name.StartsWith("Glow"));
		Assert.Equal("50", Play.Text("BallPriceText"));
		Assert.NotNull(Play.Text("SelectLockedText"));
		Play.Do("click BuyBallButton");
		// 60 banked coins minus the 50 price leaves 10, both on screen and in the saved player
		// data.
		Assert.Equal("10", Play.Text("CoinsText"));
		Assert.Equal("owned", Play.Text("BallOwnedText"));
		Assert.Equal(10, SaveLoadManager.LoadPlayerData().starCoin);
		Assert.True(SaveLoadManager.LoadUnlockableData().unlockableBallSkins[1].unlocked);
		Assert.Contains("[analytics] Skin Unlocked {", Play.Output);

		Play.Do("click SelectButton", "wait 1.5");
		// The saved id of the selected skin is 2, while the skin sits at index 1 of the catalogue.
		Assert.Equal(2, SaveLoadManager.LoadPlayerData().selectedSkins.ballSkinId);
		Assert.Equal("Load Out", Play.Scene); // no saved game: a new one
		Play.Do("click StartButton", "wait 1.5");
		Assert.Equal("Level 03", Play.Scene);
		Assert.Same(Assets.skinDB.ballSkins[1], SkinRenderer.instance.referenceBallSkin);
		Assert.Equal(Color.red, SkinRenderer.instance.rend.color);
		NoFaults();
	}

	[Fact]
	public void VideoForCoins_OnlyAFinishedAdPays()
	{
		FirstLaunch();
		SavePlayer(d => { d.maxStage = 1; d.starCoin = 60; });
		Relaunch();
		Play.Do("click SkinsButton", "wait 1.5");
		Assert.Equal("+100", Play.Text("MoreCoinsText")); // maxStage x baseCoinVideoReward

		// The "ad" command sets how the next video ends before the click. After each try the offer
		// text is gone, so the test leaves for the menu and reopens the skins scene before the
		// next outcome.
		Play.Do("ad Skipped", "click MoreCoinsButton", "wait 0.1");
		Assert.Equal("You need to watch the entire Ad to get a reward :(", Play.Text("AdMessageText"));
		Assert.Null(Play.Text("MoreCoinsText"));
		Play.Do("click MenuButton", "wait 1.5", "click SkinsButton", "wait 1.5");
		Play.Do("ad Failed", "click MoreCoinsButton", "wait 0.1");
		Assert.Equal("Video failed to Show", Play.Text("AdMessageText"));
		Assert.Equal(60, SaveLoadManager.LoadPlayerData().starCoin);
		Assert.Equal("60", Play.Text("CoinsText"));

		Play.Do("click MenuButton", "wait 1.5", "click SkinsButton", "wait 1.5");
		Play.Do("ad Finished", "click MoreCoinsButton", "wait 2.5");
		// 60 banked coins plus the 100 reward gives 160.
		Assert.Equal("x160", Play.Text("CoinsText"));
		Assert.Equal(160, SaveLoadManager.LoadPlayerData().starCoin);
		Assert.Contains("Video Watched", Play.Output);
		Assert.Null(Play.Text("MoreCoinsText")); // the offer waits for its cooldown

		Play.Do("click MenuButton", "wait 1.5", "click SkinsButton", "wait 1.5");
		Assert.Null(Play.Text("MoreCoinsText"));
		NoFaults();
	}

	[Fact]
	public void ThemeUnlock_PanelAtANewMaxStage_AndTryIt()
	{
		FirstLaunch();
		// Taken before the theme panel opens: unlocking alone must not change the colours.
		Color before = Camera.main.backgroundColor;
		Play.Do("click StartInstructionsButton", "wait 1");
		GameManager.instance.ReachedCheckpoint(CheckpointType.Checkkpoint, null);
		Play.Do("wait 2.5");
		Assert.Equal("New theme unlocked", Play.Text("ThemeTitle"));
		Assert.Equal("Lava", Play.Text("ThemeNameText")); // stage 1 + themeIndexOffset 4
		Assert.Equal(1, SaveLoadManager.LoadPlayerData().maxStage);
		Assert.Equal(before, Camera.main.backgroundColor);
		SpriteRenderer wall = UnityEngine.Object.FindObjectsOfType<ColorElement>().First(e => e.themeElement == ThemeElement.borders).spriteRend;
		Color wallBefore = wall.color;

		Play.Do("click TryThemeButton", "wait 0.1");
		// Theme 5 is stage 1 plus offset 4. Trying it recolours the camera and the borders at
		// once, but the saved colorThemId stays 0.
		Assert.Equal(Assets.colorThemeDB.themes[5].background, Camera.main.backgroundColor);
		Assert.Equal(Assets.colorThemeDB.themes[5].borders, wall.color);
		Assert.NotEqual(wallBefore, wall.color);
		Assert.Equal(0, SaveLoadManager.LoadPlayerData().colorThemId);

		Play.Do("click CloseThemeButton", "wait 1.5");
		Assert.Equal("Buff Selection", Play.Scene);
		NoFaults();
	}

	[Fact]
	public void TryYourLuck_CatchTheRewardAndBackToTheGame()
	{
		FirstLaunch();
		DieByFalling();
		GameState saved = SaveLoadManager.Load(1);
		// Falling costs one of the 3 starting lives, and the slot is saved with 2.
		Assert.Equal(2, saved.lives);
		int unlocked = UnlockedSkins();
		Play.Do("click TryYourLuckButton", "wait 1.5");
		Assert.Equal("TryYourLuck", Play.Scene);

		Play.Do("wait 2.6");
		// After 2.6 s exactly one reward object is out, found by its tag.
		string reward = new[] { "Coin", "Heart", "InGameUnlockSkin" }.Single(t => GameObject.FindGameObjectWithTag(t) != null);
		// A horizontal swipe at y 640 from x 100 to x 600 catches the reward.
		Play.Do("swipe 100 640 600 640", "wait 3");
		Assert.Equal("Level 03", Play.Scene);
		GameState now = SaveLoadManager.Load(1);
		// A coin adds 200 coins, a heart one life, and a skin one unlocked skin; the two rewards
		// not drawn leave their values unchanged.
		Assert.Equal(saved.coins + (reward == "Coin" ? 200 : 0), now.coins);
		Assert.Equal(saved.lives + (reward == "Heart" ? 1 : 0), now.lives);
		Assert.Equal(unlocked + (reward == "InGameUnlockSkin" ? 1 : 0), UnlockedSkins());
		Assert.Equal("x" + now.lives, Play.Text("LivesText"));
		Assert.Equal("x" + now.coins, Play.Text("CoinsText"));

		// left alone, the scene goes back to the game by itself after nine seconds, fading out once on the way
		LevelManager.instance.LoadLevel("TryYourLuck");
		// 1.5 s for the scene to load, then 10.4 s that end during the fade. The alpha is
		// therefore checked within a band, and 2 more seconds complete the return.
		Play.Do("wait 1.5", "wait 10.4");
		Assert.Equal("TryYourLuck", Play.Scene);
		GameObject fade = LevelManager.instance.fadeOutPanel;
		Assert.True(fade.activeInHierarchy);
		Assert.InRange(fade.GetComponent<UnityEngine.UI.Image>().color.a, 0.2f, 0.8f);
		Play.Do("wait 2");
		Assert.Equal("Level 03", Play.Scene);
		NoFaults();
	}

	static int UnlockedSkins()
	{
		UnlockableData d = SaveLoadManager.LoadUnlockableData();
		// Unlocked skins of all three kinds (ball, trail, sparks) are counted together.
		return d.unlockableBallSkins.Concat(d.unlockableTrailSkins).Concat(d.unlockableSparksSkins).Count(s => s.unlocked);
	}

	[Fact]
	public void HighScore_SavedReportedOnceAndShownOnTheMenu()
	{
		FirstLaunch();
		DieByFalling();
		int height = GameManager.instance.height;
		// On the first game any height above 0 is a new high score.
		Assert.True(height > 0);
		Assert.Equal("NEW HIGHSCORE!", Play.Text("DeadBestText"));
		Assert.Equal(height + " m", Play.Text("DeadHeightText"));
		Assert.Equal(height, SaveLoadManager.LoadPlayerData().localHighScore);
		Assert.Equal(1, Count(Play.Output, "[leaderboard] leaderboard_height: " + height));
		// Both counts are 1: the height was sent once, and no other leaderboard line was printed.
		Assert.Equal(1, Count(Play.Output, "[leaderboard]"));

		Play.Do("click DeadMenuButton", "wait 0.5");
		Assert.Equal("_StartMenu", Play.Scene);
		Assert.Equal("best: " + height + " m", Play.Text("HighScoreText"));

		// a game from 3 m: the high-score line stands where the height reads the best (3 + y - 8)
		SaveSlot(2, 0, 3, 0);
		Play.Do("click PlayButton", "wait 1.5");
		HighScoreLine line = Play.Find<HighScoreLine>();
		// With a start of 3 m the line sits at y = height - 3 + 8; a best of 50 m puts it at y 55.
		Assert.Equal(height - 3 + 8, line.transform.position.y);
		Assert.Equal(height + " m", line.score.text);
		NoFaults();
	}

	[Fact]
	public void Analytics_DeathAndGameOverEventsPrint()
	{
		FirstLaunch();
		// One life left, 30 coins, 40 m and 2 checkpoints. The fall ends the game, so the
		// game-over event reports 30 coins, 2 checkpoints and used lives 2 + 1 = 3.
		GameState s = SaveSlot(1, 30, 40, 2);
		s.usedLives = 2;
		SaveLoadManager.Save(s, 1);
		Relaunch();
		Play.Do("click PlayButton", "wait 1.5");
		DieByFalling();
		string o = Play.Output;
		Assert.Equal(1, Count(o, "[analytics] Dead Player {"));
		Assert.Matches(@"\[analytics\] Dead Player \{Life Time=[\d.]+, Life Coins=0, Starting Height=40, End Height=\d+, Deadly Pattern=-?\d+, Number of Patterns=\d+\}", o);
		Assert.Equal(1, Count(o, "[analytics] Game Over {"));
		Assert.Matches(@"\[analytics\] Game Over \{.*Final Coins=30.*Checkpoint Count=2.*Used Lives=3", o);
		NoFaults();
	}

	[Fact]
	public void DeleteASavedSlot()
	{
		FirstLaunch();
		SaveSlot(2, 10, 100, 1);
		Relaunch();
		// Deleting keeps the load menu open; the slot's height text goes and the new-game text
		// takes its place.
		Play.Do("click LoadMenuButton", "wait 1.5", "click DeleteSlot1Button");
		Assert.True(SaveLoadManager.SlotOneEmpty());
		Assert.Null(Play.Text("Slot1Height"));
		Assert.Equal("empty slot: new game", Play.Text("NewGameSlot1Text"));
		// A deleted slot's own button stays on the load menu; only the new-game button starts a
		// game.
		Play.Do("click Slot1Button", "wait 1.5");
		Assert.Equal("Load Menu", Play.Scene);
		Play.Do("click NewGameSlot1Button", "wait 1.5");
		Assert.Equal("Load Out", Play.Scene);

		// a game in another slot leaves this one empty
		SaveLoadManager.Save(new GameState { saveId = 2 }, 2);
		Relaunch();
		Play.Do("click LoadMenuButton", "wait 1.5");
		Assert.False(Play.Find<LoadButton>().button.interactable);
		Assert.Equal("empty slot: new game", Play.Text("NewGameSlot1Text"));
		NoFaults();
	}

	[Fact]
	public void Escape_QuitsOnTheStartMenu_GoesBackElsewhere()
	{
		FirstLaunch();
		Relaunch();
		Play.Do("click LoadMenuButton", "wait 1.5", "key Escape", "wait 0.2");
		Assert.Equal("_StartMenu", Play.Scene);
		// Escape on another menu returns to the start menu without asking to quit; only Escape on
		// the start menu sets QuitRequested.
		Assert.False(EngineHost.QuitRequested);
		Play.Do("key Escape");
		Assert.True(EngineHost.QuitRequested);
		NoFaults();
	}

	[Fact]
	public void VersionOnThreeTaps_FpsConsoleOnFour()
	{
		FirstLaunch();
		Relaunch();
		// Two taps leave the text empty, the third shows the version, and three more (six in all)
		// hide it again.
		Play.Do("click VersionButton", "click VersionButton");
		Assert.Equal("", Play.Text("VersionText"));
		Play.Do("click VersionButton");
		Assert.Equal("v" + Application.version, Play.Text("VersionText"));
		Play.Do("click VersionButton", "click VersionButton", "click VersionButton");
		Assert.Equal("", Play.Text("VersionText"));

		// Three taps show no FPS counter; the fourth shows it and the console, and four more hide
		// both.
		Play.Do("click ConsoleButton", "click ConsoleButton", "click ConsoleButton", "wait 1");
		Assert.Null(Play.Text("FPSText"));
		Play.Do("click ConsoleButton", "wait 1");
		Assert.Matches(@"^\d+ FPS$", Play.Text("FPSText"));
		Assert.Equal("console", Play.Text("ConsoleText"));
		Play.Do("click ConsoleButton", "click ConsoleButton", "click ConsoleButton", "click ConsoleButton");
		Assert.Null(Play.Text("FPSText"));
		Assert.Null(Play.Text("ConsoleText"));
		NoFaults();
	}

	[Fact]
	public void TestAdButton()
	{
		FirstLaunch();
		Relaunch();
		Assert.Equal("Watch Video", Play.Text("TestAdText"));
		// No "ad" command has been given here, and the printed outcome is Finished.
		Play.Do("click TestAdButton");
		Assert.Contains("[ads] video -> Finished", Play.Output);
		// When the ad is not ready, the button text changes to "Waiting...".
		Play.Do("ad NotReady", "wait 0.1");
		Assert.Equal("Waiting...", Play.Text("TestAdText"));
		NoFaults();
	}

	[Fact]
	public void EditorCallsOnTheDataAssets()
	{
		Play.Start();
		TALPatternDB db = Elements.patternDB;
		db.patterns[3].gameObject.name = "renamed";
		// Each pattern is renamed "pat_" plus its index, whatever its name was, so the next free
		// id equals the number of patterns.
		db.SetPatternsIdsByIndex();
		Assert.All(Enumerable.Range(0, db.patterns.Length), i => Assert.Equal("pat_" + i, db.patterns[i].gameObject.name));
		Assert.Equal(db.patterns.Length, db.GetNextAvailableId());
		db.GenerateListSeed();
		Pattern p1 = db.patterns[1];
		// GenerateListSeed prints one constructor line per pattern, holding its id and both
		// difficulties.
		Assert.Contains("new PatternData(1," + p1.difficulty + "," + p1.maxDifficulty + ")", Play.Output);
		db.PrintPatternDensity(); // counted by the middle of each window: the hardest pattern's 22 lies past its difficulty's 12
		Assert.Contains("# of patterns between 21 and 30: 1", Play.Output);

		Pattern p = db.patterns[0];
		p.gameObject.name = "p_12";
		// SetId reads the number after "p_"; SetCloneId reads it from a clone's name, which also
		// carries "(Clone)".
		p.SetId();
		Assert.Equal(12, p.id);
		p.gameObject.name = "p_7(Clone)";
		p.SetCloneId();
		Assert.Equal(7, p.id);

		SkinDB skins = Assets.skinDB;
		skins.ballSkins = skins.ballSkins.Reverse().ToArray();
		skins.SortSkinsByHeight();
		Assert.Equal(new[] { 0, 0, 100, 300 }, skins.ballSkins.Select(s => s.minHeight));
		Assert.Equal("Ball Red", skins.ballSkins[0].name); // a stable sort keeps equal heights in order
		int[] ids = skins.trailSkins.Select(s => s.skinId).ToArray();
		// A trail skin without an id gets a new one, distinct from the first two skins' ids, while
		// the skins that had ids keep them.
		skins.trailSkins[2].hasId = false;
		skins.SetSkinsIds();
		Assert.True(skins.trailSkins[2].hasId);
		Assert.DoesNotContain(skins.trailSkins[2].skinId, ids.Take(2));
		Assert.Equal(ids.Take(2), skins.trailSkins.Take(2).Select(s => s.skinId));

		skins.GenerateUnlockableData();
		// Minimum heights 0, 0, 100 and 300 against 120 make the first three skins visible and the
		// last one not.
		skins.OnlySetSkinsVisibleByHeight(120);
		UnlockableData data = SaveLoadManager.LoadUnlockableData();
		Assert.Equal(new[] { true, true, true, false }, data.unlockableBallSkins.Select(s => s.visible));
		Assert.Equal(3, UnlockedSkins()); // the starting skins
		skins.OnlyUnlockRewardedSkins(1);
		Assert.Equal(4, UnlockedSkins()); // every kind has a visible locked skin to draw

		// a catalogue that grows keeps the saved entries by id and adds the new skin from its starting flags
		bool[] unlocked = SaveLoadManager.LoadUnlockableData().unlockableBallSkins.Select(s => s.unlocked).ToArray();
		// A copy of the 300 m skin with the new id 5 goes to the front of the catalogue. The saved
		// list follows the catalogue order, and the new entry starts locked while the others keep
		// their unlocked flags.
		BallSkin added = UnityEngine.Object.Instantiate(skins.ballSkins[3]);
		added.skinId = 5;
		skins.ballSkins = new[] { added }.Concat(skins.ballSkins).ToArray();
		skins.CheckSkinDbForUpdate();
		data = SaveLoadManager.LoadUnlockableData();
		Assert.Equal(new[] { 5, 2, 1, 3, 4 }, data.unlockableBallSkins.Select(s => s.skinId));
		Assert.Equal(new[] { false }.Concat(unlocked), data.unlockableBallSkins.Select(s => s.unlocked));
		// one that swaps a skin for another keeps the count: the stale id goes, and a new height finds every skin
		BallSkin swapped = UnityEngine.Object.Instantiate(skins.ballSkins[3]);
		swapped.skinId = 6;
		skins.ballSkins[0] = swapped;
		skins.CheckSkinDbForUpdate();
		skins.OnlySetSkinsVisibleByHeight(1000);
		Assert.Equal(new[] { 6, 2, 1, 3, 4 }, SaveLoadManager.LoadUnlockableData().unlockableBallSkins.Select(s => s.skinId));

		ItemData item = ScriptableObject.CreateInstance<ItemData>();
		item.mainColor = new Color(1f, 0.5f, 0.25f);
		// The darkened colour is the main colour times 0.8: 1, 0.5 and 0.25 become 0.8, 0.4 and
		// 0.2.
		item.SetDarkenedColor();
		Assert.Equal(new Color(0.8f, 0.4f, 0.2f), item.darkenedColor);
		NoFaults();
	}
}
