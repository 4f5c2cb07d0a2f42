using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules a run rests on: pattern generation, item ranks, easing, pooling.
public class RunRuleTests
{
	// a new game (the first launch goes straight into "Level 03")
	internal static PatternManager NewRun(int seed = 1)
	{
		Play.Start(seed);
		Play.Do("wait 3");
		Assert.Equal("Level 03", Play.Scene);
		return Play.Find<PatternManager>();
	}

	static List<PatternData> Window(PatternManager pm, float exp, int range, bool consolation)
	{
		pm.patternSelectorRange = range;
		pm.selectablePatterns.Clear();
		pm.state.SetPatternsWhitinExp(exp, consolation);
		return pm.selectablePatterns.ToList();
	}

	[Fact]
	public void PatternWindowsKeepOverlappingDifficultiesAndConsolationKeepsEasierOnes()
	{
		PatternManager pm = NewRun();
		Pattern[] all = pm.patternDB.patterns;
		foreach (var (exp, range) in new[] { (0f, 6), (30f, 2), (12f, 3), (60f, 6) })
		{
			// a pattern is a candidate when its window [difficulty, maxDifficulty] overlaps (exp - range, exp + range)
			int[] normal = all.Where(p => p.maxDifficulty > exp - range && p.difficulty < exp + range).Select(p => p.id).ToArray();
			int[] easier = all.Where(p => p.difficulty < exp + range).Select(p => p.id).ToArray();
			Assert.Equal(normal, Window(pm, exp, range, false).Select(d => d.id).ToArray());
			Assert.Equal(easier, Window(pm, exp, range, true).Select(d => d.id).ToArray());
		}
		// the example data makes the cases bite: easy patterns only at 0, the hard ones only at 30, none at 60
		Assert.DoesNotContain(Window(pm, 0f, 6, false), d => all[d.id].difficulty >= 6);
		Assert.NotEmpty(Window(pm, 30f, 2, false));
		Assert.True(Window(pm, 30f, 2, false).Count < Window(pm, 30f, 2, true).Count);
		Assert.Empty(Window(pm, 60f, 6, false));
		Assert.Equal(all.Length, Window(pm, 60f, 6, true).Count);
	}

	// height of the normal patterns placed before each entry of the generated list
	static float[] HeightsBefore(PatternManager pm)
	{
		var h = new float[pm.selectedPatternsIds.Count];
		float sum = 0f;
		for (int i = 0; i < h.Length; i++)
		{
			h[i] = sum;
			if (pm.selectedPatternsIds[i] >= 0) sum += pm.patternDB.patterns[pm.selectedPatternsIds[i]].patternHeight;
		}
		return h;
	}

	// the code comes at the first entry after the placed height passed `at`
	static void AssertComesAfter(PatternManager pm, int code, float at, int from = 0)
	{
		List<int> ids = pm.selectedPatternsIds;
		float[] h = HeightsBefore(pm);
		int i = ids.IndexOf(code, from);
		Assert.True(i > 0, "code " + code + " missing");
		Assert.True(h[i] > at, "code " + code + " at height " + h[i] + ", due after " + at);
		int lastNormal = ids.FindLastIndex(i, id => id >= 0);
		Assert.True(h[lastNormal] <= at, "code " + code + " late: the pattern before it started at " + h[lastNormal]);
	}

	[Fact]
	public void SpecialCodesComeAtTheirTimes()
	{
		PatternManager pm = NewRun();
		GameManager gm = GameManager.instance;
		RemoteSettingsManager rs = RemoteSettingsManager.instance;
		// at 3.2 units/s: a reward due after 10 s (32 units), a video after 20 s (64), the checkpoint after 50 s (160)
		gm.firstBossTime = 50;
		rs.timeEquationAFactor = 0.1f;
		rs.rewardPatternTimeFactor = 0.2f;
		rs.videoPatternTimeFactor = 0.4f;
		rs.rewardProb = rs.checkpointProb = rs.videoProb = 1f;
		rs.minStageToVideo = 1;
		gm.DateTimeForNextVideo = DateTime.Now.AddDays(-1);

		pm.GenerateLevel();
		List<int> ids = pm.selectedPatternsIds;
		AssertComesAfter(pm, PatternManager.CodeReward, 32f);
		// the next reward is timed from the first one's height H: (10 s + 0.1 s/unit * H + H / 3.2) later
		int first = ids.IndexOf(PatternManager.CodeReward);
		float h1 = HeightsBefore(pm)[first];
		float next = ((int)(10f + 0.1f * (int)h1) + (int)(h1 / 3.2f)) * 3.2f + h1;
		int second = ids.IndexOf(PatternManager.CodeReward, first + 1);
		Assert.True(second > 0 && next < 160f);
		if (second > 0) AssertComesAfter(pm, PatternManager.CodeReward, next, first + 1);
		// the list ends with the one checkpoint; no video before the first stage is done
		Assert.Equal(PatternManager.CodeCheckpoint, ids[ids.Count - 1]);
		Assert.Single(ids, id => id == PatternManager.CodeCheckpoint);
		AssertComesAfter(pm, PatternManager.CodeCheckpoint, 160f);
		Assert.DoesNotContain(PatternManager.CodeVideo, ids);

		// from stage 2 on: one video code at 20 s, unless the next video may not be shown yet
		gm.startingGameState.reachedCheckpoints = 1;
		pm.GenerateLevel();
		Assert.Single(pm.selectedPatternsIds, id => id == PatternManager.CodeVideo);
		AssertComesAfter(pm, PatternManager.CodeVideo, 64f);
		gm.DateTimeForNextVideo = DateTime.Now.AddHours(1);
		pm.GenerateLevel();
		Assert.DoesNotContain(PatternManager.CodeVideo, pm.selectedPatternsIds);
		pm.noVideoWaitingTime = true;
		pm.GenerateLevel();
		Assert.Contains(PatternManager.CodeVideo, pm.selectedPatternsIds);
		// one video a list, however long the stage
		rs.checkpointProb = 0f;
		pm.incrementalProbs = false;
		pm.GenerateLevel();
		Assert.Equal(1024, pm.selectedPatternsIds.Count);
		Assert.Single(pm.selectedPatternsIds, id => id == PatternManager.CodeVideo);
		rs.checkpointProb = 1f;

		// the fill that reads the checkpoint places it and stops there, though its top is under the line; the custom list too
		foreach (bool custom in new[] { false, true })
		{
			pm.useCustomPatternDataArray = custom;
			pm.state = custom ? pm.customArrayState : pm.patternDBState;
			pm.state.Initialize();
			pm.checkpointCalled = false;
			pm.idsArrayIndex = pm.selectedPatternsIds.Count - 1;
			float cam = Camera.main.transform.position.y;
			pm.totalPatternHeight = cam;
			Play.Do("wait 1.1");
			Assert.True(pm.checkpointCalled);
			Assert.Equal(pm.selectedPatternsIds.Count, pm.idsArrayIndex);
			Assert.Equal(cam + pm.checkpointPatterns[0].patternHeight, pm.totalPatternHeight);
		}
		MenuJobTests.NoFaults();
		pm.state = pm.patternDBState;
		pm.useCustomPatternDataArray = false;

		// in boss mode the stage ends with the boss instead
		pm.checkpointMode = PatternManager.CheckpointMode.Boss;
		pm.GenerateLevel();
		Assert.Equal(PatternManager.CodeBoss, pm.selectedPatternsIds.Last());
		Assert.DoesNotContain(PatternManager.CodeCheckpoint, pm.selectedPatternsIds);
		AssertComesAfter(pm, PatternManager.CodeBoss, 160f);
	}

	[Fact]
	public void FailedRollsRaiseTheChanceOnlyWithIncrementalProbs()
	{
		PatternManager pm = NewRun();
		RemoteSettingsManager rs = RemoteSettingsManager.instance;
		GameManager.instance.firstBossTime = 20;
		rs.timeEquationAFactor = 0f;
		rs.checkpointProb = rs.rewardProb = 0f;
		rs.probDelta = 0.25f;
		pm.incrementalProbs = true;
		pm.GenerateLevel();
		Assert.Contains(PatternManager.CodeReward, pm.selectedPatternsIds);
		// the first roll at 0 fails; each failure (followed by a normal pattern) adds 0.25, so by the fifth roll it is sure
		float[] h = HeightsBefore(pm);
		List<int> ids = pm.selectedPatternsIds;
		Assert.Equal(PatternManager.CodeCheckpoint, ids.Last());
		Assert.InRange(Enumerable.Range(0, ids.Count).Count(i => ids[i] >= 0 && h[i] > 64f), 1, 4);

		pm.incrementalProbs = false;
		pm.GenerateLevel();
		Assert.Equal(1024, pm.selectedPatternsIds.Count);
		Assert.DoesNotContain(PatternManager.CodeCheckpoint, pm.selectedPatternsIds);
		Assert.DoesNotContain(PatternManager.CodeReward, pm.selectedPatternsIds);
	}

	[Fact]
	public void ExperienceGrowsByRateAndPastTheCapDoublesTheWindow()
	{
		PatternManager pm = NewRun();
		RemoteSettingsManager rs = RemoteSettingsManager.instance; // expCap 40, rates 0.5 (15..26) and 1, range 6
		Pattern done = Play.Find<Pattern>();
		Assert.True(done.gameObject.activeInHierarchy);
		foreach (var (from, to) in new[] { (10f, 10f + rs.expRate2), (20f, 20f + rs.expRate1), (26f, 26f + rs.expRate2), (40f, 40f + rs.expRate2) })
		{
			pm.currentExperience = from;
			pm.PatternCompleted(done);
			Assert.Equal(to, pm.currentExperience);
		}
		Assert.False(done.gameObject.activeSelf); // back in its pool
		Assert.Equal(rs.patternSelectorRange, pm.patternSelectorRange);
		pm.currentExperience = rs.expCap + 1f;
		pm.PatternCompleted(done);
		Assert.Equal(rs.expCap + rs.patternSelectorRange, pm.currentExperience);
		Assert.Equal(rs.patternSelectorRange * 2, pm.patternSelectorRange);

		// a run generated from high experience picks from the doubled window (the consolation pass when it is empty)
		pm.startExperience = 1000f;
		pm.GenerateLevel();
		Assert.Equal(rs.patternSelectorRange * 2, pm.patternSelectorRange);
		Assert.True(pm.selectedPatternsIds.Count(id => id >= 0) > 5);
	}

	[Fact]
	public void ItemRanksStopAtThreeAndPickTheirValue()
	{
		NewRun();
		float[] values = { 10f, 20f, 30f, 40f };
		Assert.Equal(10f, ItemsAndPowerUpsController.GetItemValueByRank(values, 1));
		Assert.Equal(30f, ItemsAndPowerUpsController.GetItemValueByRank(values, 3));
		Assert.Equal(40f, ItemsAndPowerUpsController.GetItemValueByRank(values, 7));
		Assert.Contains("Item Rank Exceeds Max Rank", Play.Output);

		int picker = (int)DoubleTapItem.CoinPicker;
		GameState state = FlowSingleton.instance.gameState;
		Assert.Equal(0, state.unlockedItemsRank[picker]);
		for (int i = 0; i < 5; i++) ItemsManager.instance.IncreaseItemRank(picker);
		Assert.Equal(3, state.unlockedItemsRank[picker]);
		Assert.Single(state.unlockedItems, it => it == picker);
		Assert.Equal(picker, state.unlockedItems[0]);
		// the passive coin picker is on, with the rank 3 radius
		CoinPicker cp = Ball.instance.itemsAndPowerUpsController.coinPicker;
		Assert.True(cp.gameObject.activeSelf);
		Assert.Equal(Assets.itemDB.data[picker].rankValues[2], cp.col.radius);
		Assert.Equal(3f, ItemsAndPowerUpsController.GetItemValueByRank(new[] { 1f, 2f, 3f, 4f }, DoubleTapItem.CoinPicker));
		// the coin-picker item, used and run out, leaves the ranked picker on
		ItemsAndPowerUpsController controller = Ball.instance.itemsAndPowerUpsController;
		Play.Do("click ItemButton" + picker);
		Ride(controller.coinPickerTime + 1f);
		Assert.True(cp.gameObject.activeSelf);
		// another item's rank-up raises no ranked shield during its cooldown
		ItemsManager.instance.IncreaseItemRank((int)DoubleTapItem.ForceField);
		Assert.True(controller.rankedForceField.activeSelf);
		Ball.instance.DestroyForceField();
		ItemsManager.instance.IncreaseItemRank((int)DoubleTapItem.Ghost);
		Assert.False(controller.rankedForceField.activeSelf);
	}

	[Fact]
	public void EasingSettlesAtItsEnds()
	{
		var penner = new Func<float, float, float, float, float>[] { Easing.Linear, Easing.QuintEaseIn, Easing.ExpoEaseIn, Easing.ExpoEaseInOut };
		foreach (var f in penner)
		{
			Assert.Equal(2f, f(0f, 2f, 6f, 3f), 4);
			Assert.Equal(8f, f(3f, 2f, 6f, 3f), 4);
			Assert.Equal(8f, f(5f, 2f, 6f, 3f), 4);
			Assert.Equal(8f, f(0f, 2f, 6f, 0f), 4);
		}
		Assert.Equal(2.1875f, Easing.QuintEaseIn(1.5f, 2f, 6f, 3f), 4);  // 2 + 6 * 0.5^5
		Assert.Equal(5f, Easing.ExpoEaseInOut(1.5f, 2f, 6f, 3f), 4);
		foreach (Easing.EaseMode m in new[] { Easing.EaseMode.QuadIn, Easing.EaseMode.QuadOut, Easing.EaseMode.QuadInOut }) // the modes in use
		{
			Assert.Equal(-4f, Easing.Lerp(m, -4f, 4f, 0f), 4);
			Assert.Equal(4f, Easing.Lerp(m, -4f, 4f, 1f), 4);
			Assert.Equal(-4f, Easing.Lerp(m, -4f, 4f, -0.5f), 4);
			Assert.Equal(4f, Easing.Lerp(m, -4f, 4f, 1.5f), 4);
			float mid = Easing.Lerp(m, 0f, 1f, 0.5f);
			Assert.Equal(m == Easing.EaseMode.QuadIn ? 0.25f : m == Easing.EaseMode.QuadOut ? 0.75f : 0.5f, mid, 4);
		}
		Assert.Equal(new Vector3(1f, 2f, 3f), Easing.Lerp(Easing.EaseMode.QuadOut, Vector3.zero, new Vector3(1f, 2f, 3f), 2f));
	}

	// keeps the ball alive under the climbing camera: no collider, placed on the camera each step
	internal static void Ride(float seconds, float step = 0.5f)
	{
		Ball ball = Ball.instance;
		ball.circleCol.enabled = false;
		ball.rb.isKinematic = true;
		for (float t = 0; t < seconds; t += step)
		{
			ball.transform.position = new Vector3(4.5f, Camera.main.transform.position.y, 0f);
			Play.Do("wait " + step.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	[Fact]
	public void PoolsHandReturnedInstancesOutAgainAndSurviveAReload()
	{
		PatternManager pm = NewRun();
		Pattern a = pm.patternPrefab.GetPooledInstance<Pattern>();
		ObjectPool pool = a.Pool;
		a.ReturnToPool();
		Assert.False(a.gameObject.activeSelf);
		Assert.Same(a, pm.patternPrefab.GetPooledInstance<Pattern>());
		Assert.True(a.gameObject.activeSelf);
		a.ReturnToPool();
		// an element mirrored by an X flip comes out of its pool mirrored only when flipped again
		Position spot = pm.patternDB.patterns[0].GetComponentsInChildren<Position>()[0];
		GameElement prefab = Elements.db.GetObjectFromEnum(spot.prefab), e = prefab.GetPooledInstance<GameElement>();
		e.xSymmetry = XSymmetry.Flip;
		e.ReturnToPool();
		foreach (bool flip in new[] { true, true, false })
		{
			spot.InstatntiateGameObjectPrefab(20f, true, flip);
			Assert.True(e.gameObject.activeSelf);
			Assert.Equal(flip ? -prefab.transform.localScale.x : prefab.transform.localScale.x, e.transform.localScale.x);
			e.ReturnToPool();
		}

		// a climb through a long stage (no checkpoint to stop the spawning) recycles the passed patterns: the pool stops growing
		RemoteSettingsManager.instance.checkpointProb = 0f;
		pm.incrementalProbs = false;
		pm.GenerateLevel();
		Play.Do("swipe 360 300 360 700");
		Ride(30f);
		int placed = pm.instatiatedPatterns, made = pool.FreeCount + pool.ActiveCount;
		Assert.True(Camera.main.transform.position.y > 60f, "the camera climbed to " + Camera.main.transform.position.y);
		Ride(30f);
		Assert.True(pm.instatiatedPatterns > placed + 3, "placed " + placed + " then " + pm.instatiatedPatterns);
		Assert.True(pool.FreeCount + pool.ActiveCount <= made + 1, "pool grew from " + made + " to " + (pool.FreeCount + pool.ActiveCount));
		// the game's report prints the pool's real counts: its patterns out in the level and those back in it
		Pattern[] mine = Resources.FindObjectsOfTypeAll<Pattern>().Where(p => p.Pool == pool).ToArray();
		pm.PrintPoolsSizes();
		Assert.Contains(pool.name + ": " + mine.Count(p => !p.gameObject.activeSelf) + " free, " + mine.Count(p => p.gameObject.activeSelf) + " active", Play.Output);

		// after a reload the prefab gets a pool in the new scene and the run fills again
		Play.Do("key R", "wait 3");
		Assert.Equal("Level 03", Play.Scene);
		Assert.False(pool);
		Pattern[] fresh = UnityEngine.Object.FindObjectsOfType<Pattern>().Where(p => p.Pool).ToArray();
		Assert.NotEmpty(fresh);
		Assert.All(fresh, p => Assert.NotSame(pool, p.Pool));
	}
}
