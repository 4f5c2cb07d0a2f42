/*
 * Exercises the menu-side rules by driving the game through Play and reading saved state back: a
 * full save round trip across a restart, skin visibility and rewarded unlocks, refused purchases,
 * and buff offers. Saved data outlives Play.Restart and MenuJobTests.Relaunch, so each test first
 * sets up its data, then restarts, then checks what the game read back. Each test begins with
 * Play.Start or MenuJobTests.FirstLaunch.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Rules the menu jobs rest on: the save round trip, skin visibility and rewarded unlocks, buying, buffs.
public class SaveSkinBuffTests
{
	/// <summary>
	/// reads the saved unlockable data again on each call, so every assert sees what was persisted
	/// rather than an object changed in memory; on a fresh start it is null until
	/// GenerateUnlockableData runs
	/// </summary>
	static UnlockableData Skins() { return SaveLoadManager.LoadUnlockableData(); }

	/// <summary>
	/// balls, then trails, then sparks, so counts and checks cover every skin of all three kinds
	/// </summary>
	static UnlockableSkinPlayerData[] AllSkins(UnlockableData d)
	{
		return d.unlockableBallSkins.Concat(d.unlockableTrailSkins).Concat(d.unlockableSparksSkins).ToArray();
	}

	[Fact]
	public void SaveRoundTrip_AcrossARestart_AndFreshDefaults()
	{
		Play.Start();
		Assert.True(FlowSingleton.instance.playerData.firstTime);
		PlayerGameData fresh = SaveLoadManager.LoadPlayerData();
		Assert.True(fresh.firstTime);
		Assert.Equal(0, fresh.localHighScore + fresh.maxStage + fresh.starCoin + fresh.colorThemId);
		Assert.Null(Skins());
		Assert.Null(SaveLoadManager.Load(1));
		// nothing is saved yet, so slot one is empty and no saved game exists
		Assert.True(SaveLoadManager.SlotOneEmpty());
		Assert.False(SaveLoadManager.SavedGameExists());

		GameState g = new GameState();
		g.saveId = 2; g.coins = 77; g.height = 345; g.reachedCheckpoints = 4; g.maxGameRunHeight = 400;
		g.accumulativeGameRunTime = 12.5f; g.usedLives = 2; g.isHeightNewRecord = true; g.tickets = 3;
		g.activeBottomBars[14] = true; g.unlockedItemsRank[2] = 3; g.unlockedItems[0] = 2;
		// saved in slot 2, not slot 1, so later SlotOneEmpty stays true while SavedGameExists
		// turns true
		SaveLoadManager.Save(g, 2);
		// the round-trip "o" format lets the time read back through Convert.ToDateTime compare
		// exactly
		string when = DateTime.Now.ToString("o");
		SaveLoadManager.SavePlayerData(new PlayerGameData {
			firstTime = false, localHighScore = 512, maxStage = 3, starCoin = 999, colorThemId = 2, ratedGame = true,
			lastSkinChangeVideoAd = when, selectedSkins = new SkinIds { ballSkinId = 2, trailSkinId = 102, sparksSkinId = 201 } });
		// generates the defaults, then unlocks ball 3 by hand so the reload has a non-default
		// value to show
		Assets.skinDB.GenerateUnlockableData();
		UnlockableData u = Skins();
		u.unlockableBallSkins[3].unlocked = true;
		u.lastSkinSetVisibleHighScore = 200;
		SaveLoadManager.SaveUnlockableData(u);

		// a restart, so everything asserted below is read back from storage
		Play.Restart();
		GameState l = SaveLoadManager.Load(2);
		// lives is never set above, so the 3 expected is what a new GameState carries through save
		// and load
		Assert.Equal(new object[] { 2, 3, 77, 345, 4, 400, 12.5f, 2, true, 3 },
			new object[] { l.saveId, l.lives, l.coins, l.height, l.reachedCheckpoints, l.maxGameRunHeight, l.accumulativeGameRunTime, l.usedLives, l.isHeightNewRecord, l.tickets });
		Assert.Equal(g.activeBottomBars, l.activeBottomBars);
		Assert.Equal(g.unlockedItemsRank, l.unlockedItemsRank);
		Assert.Equal(g.unlockedItems, l.unlockedItems);
		PlayerGameData p = FlowSingleton.instance.playerData;
		Assert.Equal(new object[] { false, 512, 3, 999, 2, true, 2, 102, 201 },
			new object[] { p.firstTime, p.localHighScore, p.maxStage, p.starCoin, p.colorThemId, p.ratedGame, p.selectedSkins.ballSkinId, p.selectedSkins.trailSkinId, p.selectedSkins.sparksSkinId });
		// the next skin-change video is due 60 s after the saved lastSkinChangeVideoAd
		Assert.Equal(Convert.ToDateTime(when).AddSeconds(60), FlowSingleton.GetTimeForNextSkinChangeVideo(60));
		// the theme saved as colorThemId 2 is applied at startup
		Assert.Equal(2, ColorThemeManager.instance.currentThemeId);
		UnlockableData lu = Skins();
		Assert.True(lu.unlockableBallSkins[3].unlocked);
		Assert.Equal(200, lu.lastSkinSetVisibleHighScore);
		Assert.Equal(Assets.skinDB.trailSkins.Select(s => s.skinId), lu.unlockableTrailSkins.Select(s => s.skinId));

		Assert.True(SaveLoadManager.SavedGameExists());
		Assert.True(SaveLoadManager.SlotOneEmpty());
		// slot 2 held the only save, so after deleting it no saved game exists and loading gives
		// null
		SaveLoadManager.Delete(2);
		Assert.False(SaveLoadManager.SavedGameExists());
		Assert.Null(SaveLoadManager.Load(2));
		MenuJobTests.NoFaults();
	}

	[Fact]
	public void SkinVisibilityByHeight_AndRewardedUnlocks()
	{
		Play.Start();
		SkinDB db = Assets.skinDB;
		// generated at a best height of 0
		db.GenerateUnlockableData();
		UnlockableData d = Skins();
		// ball minHeights 0 0 100 300, trails 0 0 150, sparks 0 50 250; the first two of balls and trails start visible
		Assert.Equal(new[] { true, true, false, false }, d.unlockableBallSkins.Select(s => s.visible));
		Assert.Equal(new[] { true, false, false, false }, d.unlockableBallSkins.Select(s => s.unlocked));
		Assert.Equal(new[] { true, false, false }, d.unlockableSparksSkins.Select(s => s.visible));
		Assert.All(AllSkins(d), s => Assert.True(s.seenByPlayer));
		// every starting skin counts as seen, so there is no new-skin flag
		Assert.False(SaveLoadManager.IsThereANewSkin());

		db.UpdateUnlockableData(100, 0); // strictly above minHeight: the 100 m ball stays hidden
		d = Skins();
		Assert.Equal(new[] { true, true, false, false }, d.unlockableBallSkins.Select(s => s.visible));
		// the 50 m sparks show at 100 and are marked unseen
		Assert.Equal(new[] { true, true, false }, d.unlockableSparksSkins.Select(s => s.visible));
		Assert.False(d.unlockableSparksSkins[1].seenByPlayer);
		// the processed height is recorded, which gates later updates
		Assert.Equal(100, d.lastSkinSetVisibleHighScore);
		// 101 passes the 100 m ball but not the 150 m trail, and the newly shown ball raises the
		// new-skin flag
		db.UpdateUnlockableData(101, 0);
		d = Skins();
		Assert.True(d.unlockableBallSkins[2].visible);
		Assert.False(d.unlockableBallSkins[2].seenByPlayer);
		Assert.False(d.unlockableTrailSkins[2].visible);
		Assert.True(SaveLoadManager.IsThereANewSkin());

		// heights at or below the last one processed change nothing
		d.lastSkinSetVisibleHighScore = 500;
		// with the mark saved at 500, a height of 400 is ignored, so the 300 m ball stays hidden
		// though 400 > 300
		SaveLoadManager.SaveUnlockableData(d);
		db.UpdateUnlockableData(400, 0);
		Assert.False(Skins().unlockableBallSkins[3].visible);
		Assert.Equal(500, Skins().lastSkinSetVisibleHighScore);

		// rewards unlock visible locked skins only, one each while there are any
		db.UpdateUnlockableData(0, 0);
		// zero rewards unlock nothing beyond the three starting skins
		Assert.Equal(3, AllSkins(Skins()).Count(s => s.unlocked));
		// one reward unlocks exactly one visible locked skin and leaves it unseen
		db.UpdateUnlockableData(0, 1);
		UnlockableSkinPlayerData[] all = AllSkins(Skins());
		Assert.Equal(4, all.Count(s => s.unlocked));
		Assert.Single(all, s => s.unlocked && !s.seenByPlayer && s.visible);
		// 30 rewards outnumber the visible locked skins; the three hidden ones (the 300 m ball,
		// 150 m trail and 250 m sparks) stay locked
		db.UpdateUnlockableData(0, 30);
		all = AllSkins(Skins());
		Assert.All(all.Where(s => s.unlocked), s => Assert.True(s.visible));
		Assert.Equal(3, all.Count(s => !s.visible && !s.unlocked));

		// the start menu shows the new-skin badge
		PlayerGameData p = SaveLoadManager.LoadPlayerData();
		// a first launch goes straight into the level, so firstTime is cleared for the relaunch to
		// reach the start menu
		p.firstTime = false;
		SaveLoadManager.SavePlayerData(p);
		MenuJobTests.Relaunch();
		Assert.Equal("new skin!", Play.Text("NewSkinBadgeText"));

		// every new skin seen by browsing: the new-skin button has none left to show
		Play.Do("click SkinsButton", "wait 1.5");
		// four steps through each kind covers all of them (4 balls, 3 trails, 3 sparks), marking
		// every skin seen
		for (int i = 0; i < 4; i++)
			Play.Do("click NextBallButton", "click NextTrailButton", "click NextSparksButton");
		Play.Do("click NewSkinButton");
		// with nothing new left, the new-skin button leaves the ball index at the first of four
		Assert.Equal("1/4", Play.Text("BallIndexText"));
		MenuJobTests.NoFaults();
	}

	[Fact]
	public void Buying_WithTooFewCoins_OrBelowTheSkinsHeight_ChangesNothing()
	{
		MenuJobTests.FirstLaunch();
		// 49 coins, one short of the 50 price checked below
		MenuJobTests.SavePlayer(d => d.starCoin = 49);
		MenuJobTests.Relaunch();
		Play.Do("click SkinsButton", "wait 1.5", "click NextBallButton");
		Assert.Equal("50", Play.Text("BallPriceText"));
		// kept to show that the refused purchase leaves the count unchanged
		string count = Play.Text("SkinCountText");
		Play.Do("click BuyBallButton", "wait 0.5");
		Assert.Equal("49", Play.Text("CoinsText"));
		Assert.Equal("50", Play.Text("BallPriceText"));
		Assert.Null(Play.Text("BallOwnedText"));
		Assert.Equal(count, Play.Text("SkinCountText"));
		Assert.NotNull(Play.Text("SelectLockedText"));
		Assert.Null(Play.Text("SelectText"));
		Assert.Equal(49, SaveLoadManager.LoadPlayerData().starCoin);
		Assert.False(Skins().unlockableBallSkins[1].unlocked);
		Assert.DoesNotContain("Skin Unlocked", Play.Output);

		// enough coins, but the blue ball shows from 100 m, the wide trail from 150 m, the big sparks from 50 m, and the best is 0 m
		MenuJobTests.SavePlayer(d => d.starCoin = 500);
		MenuJobTests.Relaunch();
		// ball index 2 (100 m), trail index 2 (150 m) and sparks index 1 (50 m), all above the 0 m
		// best
		Play.Do("click SkinsButton", "wait 1.5", "click NextBallButton", "click NextBallButton", "click BuyBallButton", "wait 0.5");
		Play.Do("click NextTrailButton", "click NextTrailButton", "click BuyTrailButton", "click NextSparksButton", "click BuySparksButton");
		// no coins were taken for any of the three
		Assert.Equal(500, SaveLoadManager.LoadPlayerData().starCoin);
		Assert.False(Skins().unlockableBallSkins[2].unlocked);
		Assert.False(Skins().unlockableBallSkins[2].visible);
		Assert.False(Skins().unlockableTrailSkins[2].unlocked || Skins().unlockableSparksSkins[1].unlocked);
		Assert.DoesNotContain("Skin Unlocked", Play.Output);
		MenuJobTests.NoFaults();
	}

	[Fact]
	public void BuffOffers_SkipMaxedItems_CoinsByStage_KeptUntilOneIsChosen()
	{
		MenuJobTests.FirstLaunch();
		GameState s = MenuJobTests.SaveSlot(3, 0, 300, 2);
		// items at rank 3 are left out of the offers
		foreach (DoubleTapItem maxed in new[] { DoubleTapItem.Ghost, DoubleTapItem.ForceField, DoubleTapItem.CoinPicker })
			s.unlockedItemsRank[(int)maxed] = 3;
		SaveLoadManager.Save(s, 1);
		FlowSingleton.instance.gameState = s; // as the checkpoint save leaves it
		LevelManager.instance.LoadLevel("Buff Selection");
		Play.Do("wait 1.5");
		Assert.Equal("Buff Selection", Play.Scene);

		string[] offered = { Play.Text("Buff1Text"), Play.Text("Buff2Text"), Play.Text("Buff3Text") };
		ItemData[] items = Assets.itemDB.data;
		// compared sorted, so the slot each offer lands in does not matter
		Assert.Equal(new[] { "100 free coins", items[(int)DoubleTapItem.BarsByCoins].explanation, items[(int)DoubleTapItem.BarsByTime].explanation }.OrderBy(t => t),
			offered.OrderBy(t => t));
		// the coin offer's slot is found so it can be clicked and its quantity read
		int coin = Array.IndexOf(offered, "100 free coins");
		Assert.Equal("x 100", Play.Text("Buff" + (coin + 1) + "Quantity"));

		// a look at the skins and back: the same offers
		Play.Do("click ChangeSkinButton", "wait 1.5", "click MenuButton", "wait 1.5");
		Assert.Equal("Buff Selection", Play.Scene);
		Assert.Equal(offered, new[] { Play.Text("Buff1Text"), Play.Text("Buff2Text"), Play.Text("Buff3Text") });

		// one choice only
		Play.Do("click Buff" + (coin + 1) + "Button", "click Buff" + ((coin + 1) % 3 + 1) + "Button", "wait 1.5");
		Assert.Equal("Level 03", Play.Scene);
		GameState next = SaveLoadManager.Load(1);
		Assert.Equal(100, next.coins);
		Assert.Equal(s.unlockedItemsRank, next.unlockedItemsRank);
		// cleared after the choice, so the next visit draws its offers anew
		Assert.False(FlowSingleton.instance.buffsComputed);

		// with only the coins and one item left, both are offered and one of them again
		FlowSingleton.instance.gameState.unlockedItemsRank[(int)DoubleTapItem.BarsByCoins] = 3;
		LevelManager.instance.LoadLevel("Buff Selection");
		Play.Do("wait 1.5");
		Assert.Equal("Buff Selection", Play.Scene);
		Assert.Equal(new[] { "100 free coins", items[(int)DoubleTapItem.BarsByTime].explanation }.OrderBy(t => t),
			new[] { Play.Text("Buff1Text"), Play.Text("Buff2Text"), Play.Text("Buff3Text") }.Distinct().OrderBy(t => t));
		MenuJobTests.NoFaults();
	}
}
