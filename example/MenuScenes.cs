/*
 * Builders of every scene but "Level 03" (GameScene.cs). Button names per scene (for `click NAME`):
 *   _StartMenu:     PlayButton, SkinsButton, LoadMenuButton, BossTestButton, WheelBossTestButton, VersionButton,
 *                   ConsoleButton, TestAdButton, QuitButton
 *   Load Menu:      Slot1Button (continue slot 1), DeleteSlot1Button, NewGameSlot1Button (shown when the
 *                   slot is empty), NewGameButton
 *   Load Out:       StartButton
 *   Buff Selection: Buff1Button, Buff2Button, Buff3Button, ChangeSkinButton
 *   Change Skin:    NextBallButton, PreviousBallButton, NextTrailButton, PreviousTrailButton,
 *                   NextSparksButton, PreviousSparksButton, BuyBallButton, BuyTrailButton, BuySparksButton,
 *                   SelectButton, DefaultSkinsButton, MenuButton, MoreCoinsButton, NewSkinButton
 *   TryYourLuck:    none (swipe the ball right, under the gift, to catch the reward it drops about 2.5 s in,
 *                   e.g. `swipe 100 640 600 640`; the scene returns to the game by itself)
 *   SplashScreen:   none (it moves on by itself)
 */
using UnityEngine;
using UnityEngine.UI;

public static class MenuScenes
{
	// build index 0: the persistent singletons (FlowSingleton first: ColorThemeManager reads it in Awake)
	public static void Splash()
	{
		// its serialized GameState field, as a scene holds it (never null), until a run sets the slot's state
		Kit.Obj("FlowSingleton").AddComponent<FlowSingleton>().gameState = new GameState();
		Kit.Obj("DevelopmentControl").AddComponent<DevelopmentControl>();

		ColorThemeManager themes = Kit.Obj("ColorThemeManager").AddComponent<ColorThemeManager>();
		themes.themes = Assets.colorThemeDB;

		RemoteSettingsManager rs = Kit.Obj("RemoteSettingsManager").AddComponent<RemoteSettingsManager>();
		rs.firstBossTime = 30;              // first checkpoint after ~30 s of camera climb (96 units of patterns)
		rs.timeEquationAFactor = 0.05f;     // +5 s per 100 m of starting height
		rs.rewardPatternTimeFactor = 0.35f; // a reward pattern about every 10 s
		rs.videoPatternTimeFactor = 0.5f;   // a video checkpoint about 15 s into a stage...
		rs.minStageToVideo = 1;             // ...from the second stage on
		rs.checkpointProb = 1f;
		rs.rewardProb = 0.8f;
		rs.videoProb = 1f;
		rs.probDelta = 0.1f;
		rs.patternSelectorRange = 6;
		rs.expCap = 40f;
		rs.expRate1 = 0.5f;
		rs.expRate2 = 1f;
		rs.minSecondsBetweenGameVideos = 120;
		rs.skinChangeVideo = 60;
		rs.baseCoinInGameReward = 20;
		rs.baseCoinBuff = 50;
		rs.baseCoinVideoReward = 100;

		GameObject music = Kit.Obj("MusicPlayer");
		MusicPlayer mp = music.AddComponent<MusicPlayer>();
		mp.src = music.AddComponent<AudioSource>();
		mp.src.clip = new AudioClip { name = "Music" };
		mp.src.loop = true;
		mp.src.Play();

		GameObject sounds = Kit.Obj("AudioSoundManager");
		AudioSoundManager asm = sounds.AddComponent<AudioSoundManager>();
		asm.src = sounds.AddComponent<AudioSource>();
		asm.clips = new AudioClip[System.Enum.GetValues(typeof(AudioId)).Length];
		for (int i = 0; i < asm.clips.Length; i++)
			asm.clips[i] = new AudioClip { name = ((AudioId)i).ToString() };

		Canvas canvas = Kit.Canvas();
		Kit.LevelManager(canvas.transform);
		Kit.Text("SplashTitle", canvas.transform, "Swipe Ball");
	}

	public static void StartMenu()
	{
		Canvas canvas = Kit.Canvas();
		Transform c = canvas.transform;
		LevelManager lm = Kit.LevelManager(c);

		Kit.Text("TitleText", c, "Swipe Ball");
		Kit.Obj("StartMenuHighscore", c).AddComponent<StartMenuHighscore>().highScoreDisplay = Kit.Text("HighScoreText", c);

		Kit.Button("PlayButton", c, lm.NewGameOrLoadMenu);
		Button skins = Kit.Button("SkinsButton", c, lm.ChangeSkinFromStartMenu);
		GameObject badge = Kit.Panel("NewSkinBadge", skins.transform, false);
		Kit.Text("NewSkinBadgeText", badge.transform, "new skin!");
		skins.gameObject.AddComponent<SkinChangeSceneButton>().newSkinNotification = badge;

		Kit.Button("LoadMenuButton", c, () => lm.LoadLevel("Load Menu"));
		Kit.Button("BossTestButton", c, () => lm.LoadBossButton(0));
		Kit.Button("WheelBossTestButton", c, () => lm.LoadBossButton(1));
		Kit.Button("QuitButton", c, lm.QuitGame);

		Button version = Kit.Button("VersionButton", c, null);
		VersionNumberDisplay vnd = version.gameObject.AddComponent<VersionNumberDisplay>();
		vnd.display = Kit.Text("VersionText", c);
		version.onClick.AddListener(vnd.VersionButton);

		FPSCounter fps = Kit.Obj("FPSCounter", c).AddComponent<FPSCounter>();
		fps.console = Kit.Text("ConsoleText", c, "console").gameObject;
		fps.display = Kit.Text("FPSText", c).gameObject;
		fps.console.SetActive(false);
		fps.display.SetActive(false);
		Button console = Kit.Button("ConsoleButton", c, null);
		console.onClick.AddListener(console.gameObject.AddComponent<TurnOnConsole>().ConsoleButton);

		Button ad = Kit.Button("TestAdButton", c, null);
		UnityAdsButton uab = ad.gameObject.AddComponent<UnityAdsButton>();
		uab.text = Kit.Text("TestAdText", ad.transform);
		ad.onClick.AddListener(uab.ShowTestAd);
	}

	// One slot: every path of the game saves to slot 1 (LoadNewGameButton/LoadOnlyGame set saveId = 1).
	public static void LoadMenu()
	{
		Transform c = Kit.Canvas().transform;
		LevelManager lm = Kit.LevelManager(c);
		Kit.Text("LoadMenuTitle", c, "Load game");

		const int id = 1;
		Button slot = Kit.Button("Slot" + id + "Button", c, () => lm.LoadSavedGameButton(id));
		LoadButton lb = slot.gameObject.AddComponent<LoadButton>();
		lb.SaveID = id;
		lb.button = slot;
		GameObject content = Kit.Obj("Slot" + id + "Content", slot.transform);
		lb.buttonContent = content;
		lb.name = Kit.Text("Slot" + id + "Name", content.transform);
		lb.height = Kit.Text("Slot" + id + "Height", content.transform);
		lb.lives = Kit.Text("Slot" + id + "Lives", content.transform);
		lb.coins = Kit.Text("Slot" + id + "Coins", content.transform);
		lb.singleTapIcon = Kit.Obj("Slot" + id + "SingleTapIcon", content.transform).AddComponent<Image>();
		lb.doubleTapIcon = Kit.Obj("Slot" + id + "DoubleTapIcon", content.transform).AddComponent<Image>();
		lb.activeBottomBars = new Image[15];
		for (int i = 0; i < 15; i++)
			lb.activeBottomBars[i] = Kit.Obj("Slot" + id + "Bar" + i, content.transform).AddComponent<Image>();
		Kit.Button("DeleteSlot" + id + "Button", content.transform, lb.DeleteSavedGame);
		Button newGame = Kit.Button("NewGameSlot" + id + "Button", slot.transform, lm.NewGameLoadOut);
		Kit.Text("NewGameSlot" + id + "Text", newGame.transform, "empty slot: new game");
		newGame.gameObject.SetActive(false);
		lb.newGameButton = newGame.gameObject;

		Kit.Button("NewGameButton", c, lm.NewGameLoadOut);
	}

	public static void LoadOut()
	{
		Transform c = Kit.Canvas().transform;
		LevelManager lm = Kit.LevelManager(c);
		Kit.Text("LoadOutTitle", c, "New game");
		Kit.Button("StartButton", c, lm.LoadNewGameButton);
	}

	public static void BuffSelection()
	{
		Transform c = Kit.Canvas().transform;
		LevelManager lm = Kit.LevelManager(c);
		Kit.Text("BuffSelectionTitle", c, "Choose a buff");

		BuffManager bm = Kit.Obj("BuffManager").AddComponent<BuffManager>();
		bm.levelManager = lm;
		bm.items = Assets.itemDB;
		bm.buffs = Assets.buffs;
		bm.buffProbs = Assets.buffProbs;
		bm.allBuffsRandom = true;
		bm.buttons = new BuffButton[3];
		for (int i = 0; i < 3; i++)
		{
			int id = i;
			string n = "Buff" + (i + 1);
			Button b = Kit.Button(n + "Button", c, () => bm.ChooseBuffButton(id));
			BuffButton bb = b.gameObject.AddComponent<BuffButton>();
			bb.id = i;
			bb.buffManager = bm;
			bb.frontButton = b.GetComponent<Image>();
			bb.darkButton = Img(n + "Dark", b.transform);
			bb.leftCircle = Img(n + "LeftCircle", b.transform);
			bb.centerCircle = Img(n + "CenterCircle", b.transform);
			bb.leftIcon = Img(n + "LeftIcon", b.transform);
			bb.centerIcon = Img(n + "CenterIcon", b.transform);
			bb.quantityText = Kit.Text(n + "Quantity", b.transform);
			bb.explanation = Kit.Text(n + "Text", b.transform);
			bm.buttons[i] = bb;
		}
		Kit.Button("ChangeSkinButton", c, lm.ChangeSkinFromBuffSelection);
	}

	public static void ChangeSkin()
	{
		Transform c = Kit.Canvas().transform;
		LevelManager lm = Kit.LevelManager(c);
		Kit.Obj("PoolsManager").AddComponent<PoolsManager>(); // the dummy's sparks are pooled

		// the bouncing preview ball, in a box
		Box(4f, 3f);
		GameObject dummyObj = Kit.Obj("SkinDummy");
		dummyObj.layer = Layers.Player;
		SkinDisplayDummy dummy = dummyObj.AddComponent<SkinDisplayDummy>();
		dummy.spriteRend = Kit.Obj("DummySprite", dummyObj.transform).AddComponent<SpriteRenderer>();
		dummy.rb = dummyObj.AddComponent<Rigidbody2D>();
		dummyObj.AddComponent<CircleCollider2D>().radius = 0.5f;
		dummy.force = 4f;
		dummy.defaultBallSkin = Assets.skinDB.ballSkins[0];
		dummy.defaultTrailSkin = Assets.skinDB.trailSkins[0];
		dummy.defaultSParksSkin = Assets.skinDB.sparksSkin[0];
		dummy.sparksPrefab = Assets.skinDB.sparksSkin[0].sparks1;

		SkinManager sm = Kit.Obj("SkinManager").AddComponent<SkinManager>();
		sm.skins = Assets.skinDB;
		sm.dummy = dummy;
		sm.levelManager = lm;
		sm.levelManger = lm;
		sm.ballMysterySkin = Assets.ballMystery;
		sm.trailMysterySkin = Assets.trailMystery;
		sm.sparksMysterySkin = Assets.sparksMystery;
		sm.newSkinButton = true;

		sm.ballButton = SkinRow(c, "Ball", sm.NextBallSkin, sm.PreviousBallSkin, sm.UnlockBallSkin, out sm.ballText, out sm.newBallNotification);
		sm.trailButton = SkinRow(c, "Trail", sm.NextTrailSkin, sm.PreviousTrailSkin, sm.UnlockTrailSkin, out sm.trailText, out sm.newTrailNotification);
		sm.sparksButton = SkinRow(c, "Sparks", sm.NextSparksSkin, sm.PreviousSparksSkin, sm.UnlockSparksSkin, out sm.sparksText, out sm.newSparksNotification);

		sm.coinDisplay = Kit.Text("CoinsText", c);
		sm.totalSkinCountDisplay = Kit.Text("SkinCountText", c);

		Button select = Kit.Button("SelectButton", c, sm.SelectSkins);
		Kit.Text("SelectText", select.transform, "play with these skins");
		sm.PlayButtonOk = select.gameObject;
		sm.PlayButtonRed = Kit.Obj("SelectLocked", c);
		Kit.Text("SelectLockedText", sm.PlayButtonRed.transform, "a selected skin is locked");

		Kit.Button("DefaultSkinsButton", c, sm.SetDefaultDummyValues);
		Kit.Button("MenuButton", c, sm.GoToMenuButton);
		Button newSkin = Kit.Button("NewSkinButton", c, sm.NewSkinNotificationButton);
		sm.newSkinNotification = newSkin.gameObject;

		// coins for a video: the offer hides itself when on cooldown or before the first stage
		TwoNumberLerper lerper = Kit.Obj("CoinLerper", c).AddComponent<TwoNumberLerper>();
		lerper.duration = 1f;
		sm.twoNumberLerper = lerper;
		GameObject adsObj = Kit.Obj("SkinChangeAds", c);
		SkinChangeAds ads = adsObj.AddComponent<SkinChangeAds>();
		ads.plusCoins = Kit.Text("MoreCoinsText", adsObj.transform);
		ads.adsMessage = Kit.Text("AdMessageText", c);
		ads.adsMessage.gameObject.SetActive(false);
		ads.continuePanel = Kit.Panel("AdResultPanel", c, false);
		ads.rewardPanel = Kit.Obj("SkinChangeReward", c).AddComponent<SkinChangeReward>();
		ads.rewardPanel.rewardText = Kit.Text("RewardText", ads.rewardPanel.transform);
		ads.numberLerper = lerper;
		ads.coinCountPosAnim = sm.coinDisplay.gameObject.AddComponent<Animator>();
		ads.minStageToWatchVideo = 1;
		lerper.aNumberDisplay = ads.plusCoins;
		lerper.bNumberDisplay = sm.coinDisplay;
		Button more = Kit.Button("MoreCoinsButton", adsObj.transform, null);
		GetMoreCoinsButton gmc = more.gameObject.AddComponent<GetMoreCoinsButton>();
		gmc.ads = ads;
		more.onClick.AddListener(gmc.GetMoreCoins);
		Kit.Fill(sm); // buy / wrong sounds
	}

	// one row of the skin screen: arrows, "i/N" text, new badge and the buy button (a SkinButton)
	static SkinButton SkinRow(Transform c, string kind, UnityEngine.Events.UnityAction next,
		UnityEngine.Events.UnityAction previous, UnityEngine.Events.UnityAction buy, out Text indexText, out GameObject badge)
	{
		Kit.Button("Previous" + kind + "Button", c, previous);
		indexText = Kit.Text(kind + "IndexText", c);
		Kit.Button("Next" + kind + "Button", c, next);
		badge = Kit.Obj("New" + kind + "Badge", c);
		Kit.Text("New" + kind + "BadgeText", badge.transform, "new");

		Button b = Kit.Button("Buy" + kind + "Button", c, buy);
		SkinButton sb = b.gameObject.AddComponent<SkinButton>();
		sb.mainButton = b.GetComponent<Image>();
		sb.darkButton = Img(kind + "ButtonDark", b.transform);
		sb.visibleButtonInfo = Kit.Obj(kind + "PriceInfo", b.transform);
		sb.priceText = Kit.Text(kind + "PriceText", sb.visibleButtonInfo.transform);
		sb.notVisibleDisplay = Kit.Obj(kind + "Hidden", b.transform);
		sb.minHeightText = Kit.Text(kind + "MinHeightText", b.transform);
		sb.checkedSign = Kit.Obj(kind + "Owned", b.transform);
		Kit.Text(kind + "OwnedText", sb.checkedSign.transform, "owned");
		sb.newNotification = Kit.Obj(kind + "NewSign", b.transform);
		Kit.Fill(sb); // buy particles and sound
		return sb;
	}

	public static void TryYourLuck()
	{
		Transform c = Kit.Canvas().transform;
		LevelManager lm = Kit.LevelManager(c);
		Kit.Text("TryYourLuckTitle", c, "Catch the reward!");
		Kit.Obj("PoolsManager").AddComponent<PoolsManager>();
		Camera cam = Kit.Obj("Main Camera").AddComponent<Camera>();
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -10f);
		Box(4.5f, 4f);

		RewardManager rm = Kit.Obj("RewardManager").AddComponent<RewardManager>();
		rm.levelManager = lm;
		rm.skinDb = Assets.skinDB;

		// the player's ball on the floor, with some drag: a sideways swipe rolls it under the gift; a slightly
		// larger trigger grabs the reward
		GameObject ball = Kit.Obj("Ball");
		ball.tag = "Player";
		ball.layer = Layers.Player;
		ball.transform.position = new Vector3(-1.5f, -3.5f, 0f);
		Kit.Obj("BallSprite", ball.transform).AddComponent<SpriteRenderer>();
		SimpleBallControl sbc = ball.AddComponent<SimpleBallControl>();
		sbc.rb = ball.AddComponent<Rigidbody2D>();
		sbc.rb.drag = 3f;
		ball.AddComponent<CircleCollider2D>().radius = 0.5f;
		CircleCollider2D grab = ball.AddComponent<CircleCollider2D>();
		grab.radius = 0.7f;
		grab.isTrigger = true;
		sbc.swipeForce = 4f;
		sbc.f0 = 0.05f; sbc.f1 = 0.2f; sbc.f2 = 0.4f; sbc.f3 = 0.6f; sbc.f4 = 0.8f; sbc.f5 = 1f;
		ball.AddComponent<RewardGrabber>().rManager = rm;

		// the gift above the right half: shakes, then bursts into one reward (coins, heart or skin)
		// that falls to the floor, and bottom-bar pickups (triggers, they fly through)
		GameObject gift = Kit.Obj("RewardLauncher");
		gift.transform.position = new Vector3(1.5f, 2f, 0f);
		Kit.Obj("GiftSprite", gift.transform).AddComponent<SpriteRenderer>();
		RewardLauncher rl = gift.AddComponent<RewardLauncher>();
		rl.shaker = gift.AddComponent<SelfShaker>();
		rl.shaker.duration = 2.5f;
		rl.shaker.maxDeviation = 0.2f;
		rl.explosionTime = 2.5f;
		rl.force = 2f;
		rl.torque = 1f;
		rl.bBForce = 3f;
		rl.explosion = Assets.Juice("GiftExplosion");
		rl.prefabs = new GameObject[] { RewardPrefab("CoinsReward", "Coin"), RewardPrefab("HeartReward", "Heart"), RewardPrefab("SkinReward", "InGameUnlockSkin") };
		rl.probs = new float[] { 5f, 3f, 2f };
		GameObject bb = Kit.Prefab("BottomBarPickup");
		bb.AddComponent<SpriteRenderer>();
		bb.AddComponent<Rigidbody2D>();
		CircleCollider2D bbCol = bb.AddComponent<CircleCollider2D>();
		bbCol.radius = 0.2f;
		bbCol.isTrigger = true;
		rl.bottomBarPUPrefab = bb.AddComponent<GameElement>();
	}

	// a falling reward the ball grabs: tag, Animator ("Grabbed"), solid collider, body
	static GameObject RewardPrefab(string name, string tag)
	{
		GameObject p = Kit.Prefab(name);
		p.tag = tag;
		p.AddComponent<SpriteRenderer>();
		p.AddComponent<Animator>();
		p.AddComponent<Rigidbody2D>();
		p.AddComponent<CircleCollider2D>().radius = 0.4f;
		return p;
	}

	// floor and side walls around the origin
	static void Box(float halfWidth, float floorDepth)
	{
		Wall("Floor", new Vector2(0f, -floorDepth - 0.5f), new Vector2(halfWidth * 2f + 2f, 1f));
		Wall("LeftWall", new Vector2(-halfWidth - 0.5f, 0f), new Vector2(1f, floorDepth * 4f));
		Wall("RightWall", new Vector2(halfWidth + 0.5f, 0f), new Vector2(1f, floorDepth * 4f));
	}

	static void Wall(string name, Vector2 pos, Vector2 size)
	{
		GameObject w = Kit.Obj(name);
		w.tag = "Wall";
		w.transform.position = pos;
		w.AddComponent<BoxCollider2D>().size = size;
	}

	static Image Img(string name, Transform parent)
	{
		return Kit.Obj(name, parent).AddComponent<Image>();
	}
}
