using System.Linq;
using UnityEngine;
using Xunit;

// The jobs of a run in "Level 03", each started where a player starts it and driven by typed commands.
// To reach a job quickly an element may be put in the ball's path (from its pool, as a pattern would place it),
// or the ball placed; the pickup or hazard then acts through the physics callbacks.
public class RunJobTests
{
	const string SwipeUp = "swipe 360 300 360 700";

	// a new game, started by the first swipe
	static GameManager Started()
	{
		RunRuleTests.NewRun();
		Play.Do(SwipeUp, "wait 0.5");
		return GameManager.instance;
	}

	// the ball, still, at the given offset from the camera's centre
	static Vector3 PlaceBall(float dx = 0f, float dy = 0f)
	{
		Ball ball = Ball.instance;
		ball.circleCol.enabled = true;
		ball.rb.isKinematic = false;
		ball.rb.velocity = Vector2.zero;
		Vector3 cam = Camera.main.transform.position;
		ball.transform.position = new Vector3(4.5f + dx, cam.y + dy, 0f);
		return ball.transform.position;
	}

	// an element from its pool, put at a spot
	static GameElement Put(PrefabEnum type, Vector3 at)
	{
		GameElement e = Elements.db.GetObjectFromEnum(type).GetPooledInstance<GameElement>();
		e.transform.position = at;
		return e;
	}

	static GameObject[] Tagged(string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag);
	}

	static int ActiveBars()
	{
		return BottomBarManager.instance.rawBottomBars.Count(b => b.activeSelf);
	}

	// the highest pattern placed from the pool
	static Pattern TopPattern()
	{
		return Object.FindObjectsOfType<Pattern>().Where(p => p.Pool).OrderBy(p => p.transform.position.y).Last();
	}

	[Fact]
	public void PlayARun()
	{
		RunRuleTests.NewRun();
		PatternManager pm = Play.Find<PatternManager>();
		Assert.Equal("Swipe to start", Play.Text("StartInstructionsText"));
		Assert.Equal("0 m", Play.Text("HeightText"));
		Assert.Equal(0, pm.instatiatedPatterns);
		float cam = Camera.main.transform.position.y, top = TopPattern().transform.position.y;
		Play.Do("wait 1");
		Assert.Equal(cam, Camera.main.transform.position.y); // nothing moves before the first swipe

		Play.Do(SwipeUp);
		for (int i = 0; i < 6; i++)
		{
			Play.Do("wait 1");
			if (Ball.instance.transform.position.y < Camera.main.transform.position.y) Play.Do("swipe 360 300 360 800");
		}
		Assert.True(GameManager.instance.isPlayerAlive);
		Assert.Null(Play.Text("StartInstructionsText")); // faded out and gone
		Assert.True(Camera.main.transform.position.y > cam + 8f);
		int height = int.Parse(Play.Text("HeightText").Replace(" m", ""));
		Assert.True(height > 5, "height " + height);
		// the climb placed new patterns above the first ones, taken from the pattern pool
		Assert.True(pm.instatiatedPatterns > 0);
		Assert.True(TopPattern().transform.position.y > top);
		Assert.Same(pm.patternPrefab.GetPooledInstance<Pattern>().Pool, TopPattern().Pool);
	}

	[Fact]
	public void CollectACoin()
	{
		Started();
		Assert.Equal("x0", Play.Text("CoinsText"));
		// a coin the patterns placed, the one farthest from the others
		GameObject[] coins = Tagged(Tags.Coin);
		GameObject coin = coins.OrderBy(c => coins.Where(o => o != c).Select(o => Vector3.Distance(o.transform.position, c.transform.position)).DefaultIfEmpty(99f).Min()).Last();
		Ball.instance.transform.position = coin.transform.position;
		Ball.instance.rb.velocity = Vector2.zero;
		Play.Do("wait 0.05");
		Assert.Equal("x1", Play.Text("CoinsText"));
		Assert.False(coin.activeSelf); // back in its pool

		// a star generator placed still, whose collider sits on a child, goes back to its pool at the element recycler
		StarGenerator gen = Put(PrefabEnum.starGenerator, PlaceBall(-2f, 3f)).GetComponent<StarGenerator>();
		gen.SineX = gen.SineY = false;
		gen.OnEnableByPosition();
		GameObject part = Kit.Obj("Part", gen.transform);
		part.layer = Layers.Obstacles;
		part.AddComponent<CircleCollider2D>().isTrigger = true;
		part.transform.position = gen.transform.position + new Vector3(0f, -15f, 0f);
		Play.Do("wait 0.1");
		Assert.False(gen.gameObject.activeSelf);
		part.SetActive(false);
		// placed again by a spot with a sine along x, it moves
		StarGeneratorPosition spot = Elements.patternDB.patterns[1].GetComponentsInChildren<StarGeneratorPosition>()[0];
		spot.SineX = true;
		spot.InstatntiateGameObjectPrefab(Camera.main.transform.position.y + 3f, true);
		Assert.True(gen.gameObject.activeSelf);
		float x = gen.transform.position.x;
		Play.Do("wait 0.5");
		Assert.NotEqual(x, gen.transform.position.x);
	}

	[Fact]
	public void PowerUps()
	{
		GameManager gm = Started();
		// score multiplier: the next coin counts twice
		Put(PrefabEnum.pu_scoreMultiplier, PlaceBall());
		Play.Do("wait 0.1");
		Assert.Equal(2, gm.scoreMultiplier);
		Put(PrefabEnum.coin, PlaceBall());
		Play.Do("wait 0.1");
		Assert.Equal("x2", Play.Text("CoinsText"));
		// bottom bar: one more bar under the ball
		int bars = ActiveBars();
		Put(PrefabEnum.bottomBarPU, PlaceBall());
		Play.Do("wait 0.1");
		Assert.Equal(bars + 1, ActiveBars());
		// reverse gravity: the ball's gravity turns upwards
		float gravity = Ball.instance.rb.gravityScale;
		Put(PrefabEnum.pu_reverseGravity, PlaceBall());
		Play.Do("wait 0.1");
		Assert.Equal(-gravity, Ball.instance.rb.gravityScale);
		// slow time: half speed for 3 s of game time
		Put(PrefabEnum.pu_slowTime, PlaceBall());
		Play.Do("wait 0.1");
		Assert.Equal(0.5f, Time.timeScale);
		RunRuleTests.Ride(7f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ItemRankAndItsButton()
	{
		Started();
		int ghost = (int)DoubleTapItem.Ghost;
		Assert.Null(Play.Text("ItemButton1Label"));
		Put(PrefabEnum.item_grabWalls, PlaceBall());
		Play.Do("wait 0.1");
		Assert.Equal(1, FlowSingleton.instance.gameState.unlockedItemsRank[ghost]);
		Assert.Equal("Ghost", Play.Text("ItemButton1Label"));
		// the button makes the ball a ghost (passes obstacles) for a while
		Play.Do("click ItemButton1", "wait 0.5");
		Assert.Equal(Layers.GhostBall, Ball.instance.gameObject.layer);
		RunRuleTests.Ride(4f);
		Assert.Equal(Layers.Player, Ball.instance.gameObject.layer);
		// the teleport's button, then one tap: the ball is there
		ItemsManager.instance.IncreaseItemRank((int)DoubleTapItem.Teleport);
		PlaceBall();
		Play.Do("click ItemButton6", "tap 200 900");
		Vector3 to = Camera.main.ScreenToWorldPoint(new Vector3(200f, 900f, 0f));
		Assert.True(Vector2.Distance(to, Ball.instance.transform.position) < 0.3f, "the ball is at " + Ball.instance.transform.position + ", not " + to);
		// the coin picker item turns the picker on: it collects a coin the ball itself does not touch
		Put(PrefabEnum.item_coinPicker, PlaceBall());
		Play.Do("wait 0.1");
		string coins = Play.Text("CoinsText");
		GameElement coin = Put(PrefabEnum.coin, PlaceBall() + new Vector3(1.3f, 0f, 0f));
		Play.Do("wait 0.05");
		Assert.False(coin.gameObject.activeSelf);
		Assert.Equal("x" + (int.Parse(coins.Substring(1)) + 1), Play.Text("CoinsText"));
	}

	// the next pattern the camera reaches is a reward pattern; the spawner gives the one reward kind left
	static GameObject RewardFromSpawner(InGameRewardsType kind, string tag)
	{
		foreach (InGameReward r in Assets.inGameRewards) r.probability = r.type == kind ? 1f : 0f;
		PatternManager pm = Play.Find<PatternManager>();
		pm.selectedPatternsIds[pm.idsArrayIndex] = PatternManager.CodeReward;
		for (int i = 0; i < 40 && Tagged(tag).Length == 0; i++) RunRuleTests.Ride(0.5f);
		return Tagged(tag).Single();
	}

	[Fact]
	public void InRunRewards()
	{
		Started();
		GameObject heart = RewardFromSpawner(InGameRewardsType.Heart, Tags.Heart);
		Assert.Equal("x3", Play.Text("LivesText"));
		PlaceBall();
		Ball.instance.transform.position = heart.transform.position;
		Play.Do("wait 0.1");
		Assert.Equal("x4", Play.Text("LivesText"));

		GameObject coins = RewardFromSpawner(InGameRewardsType.Coins, Tags.Reward);
		PlaceBall();
		Ball.instance.transform.position = coins.transform.position;
		Play.Do("wait 0.1");
		Assert.Equal("x" + RemoteSettingsManager.instance.baseCoinInGameReward, Play.Text("CoinsText"));
		Assert.False(coins.activeSelf);
	}

	[Fact]
	public void Hazards()
	{
		Started();
		// a freeze mine under the ball: the ball entering its trigger starts the countdown, the blast freezes it
		Vector3 at = PlaceBall(0f, 2f);
		GameElement mine = Put(PrefabEnum.proxFreezMine, at + new Vector3(0f, -0.75f, 0f));
		Play.Do("wait 0.3");
		Assert.True(mine.gameObject.activeSelf);
		Assert.False(Ball.instance.freezeSprite.activeSelf);
		Play.Do("wait 0.6");
		Assert.False(mine.gameObject.activeSelf); // gone off, back in its pool
		Assert.True(Ball.instance.freezeSprite.activeSelf);
		Assert.Equal(13f, Ball.instance.rb.drag);

		// a gun within reach fires at the ball
		at = PlaceBall(0f, 2f);
		Put(PrefabEnum.gun, at + new Vector3(3f, 3f, 0f));
		Play.Do("wait 0.5");
		Assert.Contains(Object.FindObjectsOfType<EnemyProjectile>(), p => p.gameObject.activeInHierarchy && p.GetComponent<PooledObject>().Pool);

		// glass above the ball breaks when the ball hits it fast
		RunRuleTests.Ride(2f);
		at = PlaceBall(0f, -2f);
		GameElement glass = Put(PrefabEnum.glass_bg_h, at + new Vector3(0f, 1.5f, 0f));
		Play.Do("wait 0.1", "swipe 360 300 360 1000");
		float shaken = 0f; // the hit shakes the camera off its rig
		for (int i = 0; i < 30; i++)
		{
			Play.Do("wait 0.0167");
			shaken = Mathf.Max(shaken, Camera.main.transform.localPosition.magnitude);
		}
		Assert.False(glass.gameObject.activeSelf);
		Assert.Contains(Object.FindObjectsOfType<BrokenGlassSound>(), s => s.gameObject.activeInHierarchy);
		Assert.True(shaken > 0f);
		for (int i = 0; i < 180 && Object.FindObjectsOfType<Shaker>().Length > 0; i++)
			Play.Do("wait 0.0167");
		Assert.Equal(Vector3.zero, Camera.main.transform.localPosition); // and comes back once its shakes end

		// the spike gun of a holder above the ball fires its fan of spikes out of the gun
		SpikeProjectile[] before = Object.FindObjectsOfType<SpikeProjectile>();
		at = PlaceBall(-2.5f, 2f);
		Vector3 gun = Put(PrefabEnum.holders, at + new Vector3(0f, 2.5f, 0f)).GetComponentsInChildren<SpikeGun>()[0].transform.position;
		Play.Do("wait 0.8");
		SpikeProjectile[] spikes = Object.FindObjectsOfType<SpikeProjectile>().Except(before).ToArray();
		Assert.Equal(5, spikes.Length);
		Assert.All(spikes, sp => Assert.True(Vector3.Distance(sp.transform.position, gun) > 0.7f)); // made 0.6 from it

		// the middle spike, still flying down, holds the ball put in its way still for the contact time, then lets it go
		SpikeProjectile middle = spikes.OrderBy(sp => Mathf.Abs(sp.transform.position.x - gun.x)).First();
		PlaceBall();
		Ball.instance.transform.position = middle.transform.position + new Vector3(0f, -0.6f, 0f);
		Play.Do("wait 0.3");
		Vector3 held = Ball.instance.transform.position;
		Assert.False(GameManager.instance.playerHascontrol);
		Play.Do("wait 0.3");
		Assert.Equal(held, Ball.instance.transform.position);
		Play.Do("wait 1");
		Assert.True(GameManager.instance.playerHascontrol);
		Assert.True(Ball.instance.transform.position.y < held.y - 0.5f);

		// a laser gun beside the ball aims at it, then its beam pushes the ball away from the gun
		at = PlaceBall(2f, 2f);
		float gravity = Ball.instance.rb.gravityScale;
		Ball.instance.rb.gravityScale = 0f; // the ball stays in the beam
		LaserGun laser = Put(PrefabEnum.gun_laser, at + new Vector3(-3.5f, 0f, 0f)).GetComponent<LaserGun>();
		Play.Do("wait 2.3");
		Assert.True(laser.laserIsFiring);
		Assert.True(Ball.instance.rb.velocity.x > 0f);
		Ball.instance.rb.gravityScale = gravity;

		// a tracker within reach shakes, then sends its homing projectile after the ball
		at = PlaceBall(0f, 2f);
		GameElement tracker = Put(PrefabEnum.trackerProjectile, at + new Vector3(1.5f, 1.5f, 0f));
		Play.Do("wait 0.8");
		Vector3 ball = Ball.instance.transform.position;
		Assert.Contains(Object.FindObjectsOfType<TrackerProjectile>(), p => p.gameObject.activeInHierarchy
			&& Vector3.Distance(p.transform.position, ball) < Vector3.Distance(tracker.transform.position, ball) - 0.3f);

		// a swinging mace put above the screen hangs there while the camera's top wall passes it
		Transform mace = Put(PrefabEnum.swingingMace, Camera.main.transform.position + new Vector3(0f, 14f, 10f)).GetComponentsInChildren<MaceSpikeBall>()[0].transform;
		Vector3 hung = mace.position;
		RunRuleTests.Ride(4f);
		Assert.Equal(hung, mace.position);

		// a trap platform above the ball stands still, its gears too, until the ball enters it
		at = PlaceBall(0f, -2f);
		GameElement trap = Put(PrefabEnum.indianaJones, at + new Vector3(0f, 4f, 0f));
		Transform gear = trap.GetComponent<IndianaJones>().supportJuice[0].transform;
		Play.Do("wait 0.3");
		Assert.Equal(Quaternion.identity, gear.localRotation);
		PlaceBall();
		Ball.instance.transform.position = trap.transform.position + new Vector3(0.6f, -0.3f, 0f);
		Play.Do("wait 0.3");
		Assert.NotEqual(Quaternion.identity, gear.localRotation);
	}

	// the ball falls far below the camera: the distance check kills it
	static void Die()
	{
		Ball.instance.transform.position = Camera.main.transform.position + new Vector3(0f, -25f, 10f);
		Play.Do("wait 3");
	}

	[Fact]
	public void DeathAndGameOver()
	{
		Started();
		FlowSingleton.instance.playerData.starCoin = 100; // banked before
		// the first life collects a coin and climbs highest: a new best
		Put(PrefabEnum.coin, PlaceBall());
		Play.Do("wait 0.1");
		RunRuleTests.Ride(4f);
		Die();
		int best = GameManager.instance.height;
		Assert.True(Play.Find<UIManager>().playerDeadPanel.activeInHierarchy);
		Assert.False(Play.Find<UIManager>().gameOverPanel.activeSelf);
		Assert.Equal("NEW HIGHSCORE!", Play.Text("DeadBestText"));
		// a death replays the stage from its starting state, one life less: the life's coin is lost
		GameState dead = SaveLoadManager.Load(1);
		Assert.Equal((2, 0, 1), (dead.lives, dead.coins, dead.usedLives));
		Play.Do("click ContinueButton", "wait 3");
		Assert.Equal("Level 03", Play.Scene);
		Assert.Equal("x2", Play.Text("LivesText"));
		Assert.Equal("x0", Play.Text("CoinsText"));
		Assert.Equal("Stage 1", Play.Text("StageText"));

		Play.Do(SwipeUp, "wait 0.5");
		Die();
		Assert.Equal(1, SaveLoadManager.Load(1).lives);
		Play.Do("click ContinueButton", "wait 3", SwipeUp, "wait 0.5");
		Put(PrefabEnum.coin, PlaceBall());
		Play.Do("wait 0.1");
		Assert.Equal("x1", Play.Text("CoinsText"));
		Die();
		// the last death: game over, the slot is gone and the run's coins are banked; the first life's best stays
		Assert.Equal("Game Over", Play.Text("GameOverTitle"));
		Assert.False(Play.Find<UIManager>().playerDeadPanel.activeSelf);
		Assert.True(SaveLoadManager.SlotOneEmpty());
		Assert.Equal(101, SaveLoadManager.LoadPlayerData().starCoin);
		Assert.Equal(best, SaveLoadManager.LoadPlayerData().localHighScore);
		Assert.Equal("[leaderboard] leaderboard_height: " + best, Play.Output.Split('\n').Single(l => l.StartsWith("[leaderboard]")).Trim());
		Play.Do("wait 5");
		Assert.Equal("x101", Play.Text("TotalCoinsText"));
		// New Game starts afresh
		Play.Do("click NewGameButton", "wait 1.5");
		Assert.Equal("Level 03", Play.Scene);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(("Stage 1", "x3", "x0", "0 m"), (Play.Text("StageText"), Play.Text("LivesText"), Play.Text("CoinsText"), Play.Text("HeightText")));
		MenuJobTests.NoFaults(); // the continues reloaded "Level 03"
	}

	[Fact]
	public void Checkpoint()
	{
		Started();
		Put(PrefabEnum.coin, PlaceBall());
		Play.Do("wait 0.1");
		Put(PrefabEnum.checkpoint, PlaceBall());
		Play.Do("wait 2.5");
		Assert.Equal("Stage 1\ncomplete", Play.Text("StageCompleteText"));
		// the next stage starts from the run's lives, coins and height, one checkpoint more
		GameState saved = SaveLoadManager.Load(1);
		int height = GameManager.instance.height;
		Assert.Equal((1, 3, 1, height, height), (saved.reachedCheckpoints, saved.lives, saved.coins, saved.height, saved.maxGameRunHeight));
		// the first stage also unlocks a colour theme; closing its panel goes on to the buffs
		Play.Do("wait 2.5");
		Assert.Equal(Assets.colorThemeDB.themes[1 + ColorThemeManager.instance.themeIndexOffset].ThemeName, Play.Text("ThemeNameText"));
		Play.Do("click CloseThemeButton", "wait 3");
		Assert.Equal("Buff Selection", Play.Scene);
		MenuJobTests.NoFaults();
	}

	[Fact]
	public void VideoCheckpoint()
	{
		Started();
		foreach (string answer in new[] { "NotReady", "Skipped", "Failed", "Finished" })
		{
			Play.Do(SwipeUp, "ad " + answer, "wait 0.3");
			Put(PrefabEnum.rewardCheckpoint, PlaceBall());
			Play.Do("wait 1.5");
			Assert.Equal(1f, Time.timeScale);
			bool reward = Play.Find<RewardLauncher>() != null;
			Assert.Equal(answer == "Finished", reward);
			Assert.Equal(answer == "Finished", !string.IsNullOrEmpty(SaveLoadManager.LoadPlayerData().lastVideoAd));
			if (answer != "Finished")
				Assert.Equal(answer == "NotReady" ? "No Internet connection ??" : answer == "Failed" ? "Video failed to Show"
					: "You need to watch the entire Ad to get a reward :(", Play.Text("AdsMessageText"));
			Play.Do("wait 3"); // the message is gone again
			Assert.True(GameManager.instance.playerHascontrol, answer);
			Assert.Equal("Level 03", Play.Scene);
		}
	}

	[Fact]
	public void PauseResumeAndQuit()
	{
		Started();
		AudioSource music = MusicPlayer.instance.src;
		Play.Do("focus");
		Assert.True(Play.Find<UIManager>().pausePanel.activeInHierarchy);
		Assert.Equal(0f, Time.timeScale);
		Play.Do("click ResumeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, music.volume);
		Assert.True(Ball.instance.rb.velocity.magnitude < 1f); // the touch that resumed throws nothing
		Play.Do(SwipeUp);
		Assert.True(Ball.instance.rb.velocity.y > 10f); // the next swipe does

		Play.Do("click PauseButton");
		Assert.Equal("Paused", Play.Text("PauseTitle"));
		Assert.True(music.volume < 1f);
		float cam = Camera.main.transform.position.y;
		Play.Do("wait 1");
		Assert.Equal(cam, Camera.main.transform.position.y);
		Play.Do("click PauseMenuButton", "wait 3");
		Assert.Equal("_StartMenu", Play.Scene);
		Assert.Equal(1f, music.volume);
		Assert.Equal(1f, Time.timeScale);
		MenuJobTests.NoFaults();
	}

	[Fact]
	public void RateUsOnAGoodDeath()
	{
		// a saved game in stage 2 at 250 m: dying there with a new best offers the rating
		RunRuleTests.NewRun();
		SaveLoadManager.Save(new GameState { saveId = 1, reachedCheckpoints = 1, height = 250 }, 1);
		Play.Restart();
		Play.Do("wait 3", "click PlayButton", "wait 3", SwipeUp, "wait 0.5");
		Assert.Equal("Stage 2", Play.Text("StageText"));
		Die();
		Assert.True(Play.Find<UIManager>().rateusPanelDeadPlayer.activeInHierarchy);
	}

	// from the start menu's boss test button to the boss called, the ball riding with the camera
	static PatternManager BossCalled(string button, int id)
	{
		RunRuleTests.NewRun();
		Play.Restart();
		Play.Do("wait 3", "click " + button, "wait 3", SwipeUp);
		Assert.Equal("Level 03", Play.Scene);
		PatternManager pm = Play.Find<PatternManager>();
		Boss boss = BossManager.instance.bosses[id];
		for (int i = 0; i < 60 && !boss.gameObject.activeSelf; i++) RunRuleTests.Ride(0.5f);
		Assert.True(boss.gameObject.activeSelf, "the boss is called");
		Assert.Same(boss, pm.boss);
		return pm;
	}

	[Fact]
	public void BossTest()
	{
		PatternManager pm = BossCalled("BossTestButton", 0);
		TestBoss boss = (TestBoss)pm.boss;
		// it comes on screen before its intro music ends, then fires in time with its first regular clip
		AudioClip regular = boss.firstSection.regularClips[0];
		for (int i = 0; i < 100 && boss.src.clip != regular; i++) RunRuleTests.Ride(0.1f, 0.1f);
		Assert.InRange(boss.transform.position.y - Camera.main.transform.position.y, 3f, 5f);
		var shots = new System.Collections.Generic.List<float>();
		for (int i = 0; i < 300 && boss.src.clip == regular; i++)
		{
			RunRuleTests.Ride(1f / 60f, 1f / 60f);
			if (Object.FindObjectsOfType<EnemyProjectile>().Any(p => Vector3.Distance(p.transform.position, boss.gun1.transform.position) < 1.2f
				|| Vector3.Distance(p.transform.position, boss.gun2.transform.position) < 1.2f) && (shots.Count == 0 || boss.src.time > shots.Last() + 0.3f))
				shots.Add(boss.src.time);
		}
		Assert.Equal(boss.firstSection.timeline.Select(t => t.time), shots, (a, b) => Mathf.Abs(a - b) < 0.05f);
		int health = boss.health;
		Play.Do("key K");
		Assert.True(boss.health < health);
		for (int i = 0; i < 20 && boss.isAlive; i++) Play.Do("key K");
		Assert.False(boss.isAlive);
		// then the run goes on with checkpoint patterns
		int placed = pm.instatiatedPatterns;
		for (int i = 0; i < 20 && pm.instatiatedPatterns == placed; i++) RunRuleTests.Ride(0.5f);
		Pattern last = Object.FindObjectsOfType<Pattern>().Where(p => p.Pool).OrderBy(p => p.transform.position.y).Last();
		Assert.Contains(pm.checkpointPatterns, c => c.id == last.id);
	}

	[Fact]
	public void WheelBossTest()
	{
		DeathWheel boss = (DeathWheel)BossCalled("WheelBossTestButton", 1).boss;
		Wheel[] w = boss.wheels;
		AudioClip regular = boss.firstSection.regularClips[0];
		for (int i = 0; i < 100 && boss.src.clip != regular; i++) RunRuleTests.Ride(0.1f, 0.1f);
		void To(float t) { while (boss.src.time < t) RunRuleTests.Ride(1f / 60f, 1f / 60f); }
		// at its timeline's times the wheels in turn: one thrown at the ball, one turned clockwise,
		// one thrown to the ball's place, then the first turned counter-clockwise
		To(0.45f);
		Assert.True(w[0].rb.velocity.magnitude < 1f);
		Ball.instance.rb.velocity = Vector2.zero; // the throw leads a moving ball
		To(0.52f);
		Vector3 ball = Ball.instance.transform.position;
		Assert.True(Vector2.Dot(w[0].rb.velocity.normalized, (ball - w[0].transform.position).normalized) > 0.9f, "thrown at the ball");
		float z = w[1].transform.eulerAngles.z;
		To(2.1f);
		Assert.Equal(270f, Mathf.Repeat(w[1].transform.eulerAngles.z - z, 360f), 1f);
		To(2.52f);
		ball = Ball.instance.transform.position;
		To(2.52f + w[2].kThrowDuration);
		Assert.True(Vector3.Distance(ball, w[2].transform.position) < 0.3f, "thrown to the ball's place");
		z = w[0].transform.eulerAngles.z;
		To(3.8f);
		Assert.Equal(90f, Mathf.Repeat(w[0].transform.eulerAngles.z - z, 360f), 1f);
		// a wheel that meets the ball knocks it away
		foreach (PooledObject o in Object.FindObjectsOfType<PooledObject>().Where(o => o.Pool && (o is Pattern || o is GameElement))) o.ReturnToPool(); // a clear stretch
		w[1].transform.position = PlaceBall(-2f) + Vector3.left * 1.3f;
		w[1].rb.velocity = Vector2.right * 5f;
		Play.Do("wait 0.2");
		Assert.True(Ball.instance.rb.velocity.x > 3.5f, "knocked at " + Ball.instance.rb.velocity.x); // the bounce alone gives about 2
		for (int i = 0; i < 10; i++) Play.Do("key K");
		Assert.False(boss.isAlive);
		// the run goes on to the checkpoint it serves, then to the buffs
		Checkpoint cp = null;
		for (int i = 0; i < 20 && cp == null; i++) { RunRuleTests.Ride(0.5f); cp = Play.Find<Checkpoint>(); }
		PlaceBall(0f, cp.transform.position.y - Camera.main.transform.position.y);
		Play.Do("wait 5", "click CloseThemeButton", "wait 3");
		Assert.Equal("Buff Selection", Play.Scene);
	}

	[Fact]
	public void TutorialOverlay()
	{
		RunRuleTests.NewRun();
		Assert.True(Play.Find<UIManager>().tutorial.activeInHierarchy);
		Play.Do(SwipeUp, "wait 0.3");
		Assert.True(Play.Find<UIManager>().tutorial.activeInHierarchy); // fading
		Play.Do("wait 1");
		Assert.False(Play.Find<UIManager>().tutorial.activeInHierarchy);
	}

	[Fact]
	public void DevelopmentSettings()
	{
		RunRuleTests.NewRun();
		// development mode shows the pattern the ball is in, none before it enters one
		DevelopmentControl.instance.developmentMode = true;
		Play.Do("wait 0.1");
		Assert.Equal("pat: ", Play.Find<PatternManager>().patternDisplayText.text);
		BallInput input = Ball.instance.GetComponent<BallInput>();
		float force = input.swipeForce;
		Play.Do("click DevSettingsButton", "click DevForcePlusButton", "click DevForcePlusButton");
		Assert.Equal("S Force: " + (force + 2), Play.Text("DevForceText"));
		Assert.Equal(force, input.swipeForce);
		Play.Do("click DevSaveButton");
		Assert.Equal(force + 2, input.swipeForce);
		Assert.Equal(force + 2, PlayerPrefs.GetFloat(DevelopmentSettingsManager.SwipeForceKey));
		Assert.Null(Play.Text("DevForceText")); // the panel closed
		Play.Do("click DevSettingsButton", "click AddCoinsButton", "click AddLivesButton");
		Assert.Equal("x100", Play.Text("CoinsText"));
		Assert.Equal("x4", Play.Text("LivesText"));
		// the saved settings apply when the level loads again
		Play.Do("key R", "wait 3");
		Assert.Equal(force + 2, Ball.instance.GetComponent<BallInput>().swipeForce);
		MenuJobTests.NoFaults();
	}

	[Fact]
	public void DeveloperKeys()
	{
		Started();
		RunRuleTests.Ride(2f);
		// S stops the camera (it slows down to a halt), F lets it go again
		Play.Do("key S");
		RunRuleTests.Ride(4f);
		float y = Camera.main.transform.position.y;
		RunRuleTests.Ride(1f);
		Assert.Equal(y, Camera.main.transform.position.y);
		Play.Do("key F");
		RunRuleTests.Ride(1f);
		Assert.True(Camera.main.transform.position.y > y + 0.5f);
		// N adds a bottom bar
		int bars = ActiveBars();
		Play.Do("key N");
		Assert.Equal(bars + 1, ActiveBars());
		// R reloads the level: a fresh start
		Play.Do("key R", "wait 3");
		Assert.Equal("Swipe to start", Play.Text("StartInstructionsText"));
		Assert.Equal("0 m", Play.Text("HeightText"));
		Assert.Equal(0, ActiveBars());
	}
}
