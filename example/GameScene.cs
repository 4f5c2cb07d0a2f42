/*
 * "Level 03", the game scene, built in code with the game's own components (blank art).
 * Buttons (for `click NAME`):
 *   in game:      PauseButton, StartInstructionsButton (same as the first swipe),
 *                 ItemButton0..ItemButton6 (one per DoubleTapItem, shown once that item has a rank)
 *   pause:        ResumeButton, PauseMenuButton
 *   player dead:  ContinueButton, DeadChangeSkinButton, TryYourLuckButton, DeadMenuButton
 *   game over:    NewGameButton, GameOverMenuButton
 *   theme:        TryThemeButton, CloseThemeButton (fades the panel out and goes on to Buff Selection)
 *   ads:          AdsContinueButton (only shown when the reward is not given in this scene)
 *   development:  DevSettingsButton (opens), DevCloseButton, DevDefaultsButton, DevSaveButton, DevPage2Button,
 *                 DevPage1Button, DevInputMethodButton, DevCustomArrayButton, AddCoinsButton (+100), AddLivesButton (+1),
 *                 Dev<Setting>PlusButton / Dev<Setting>MinusButton for Force, Drag, AngularDrag, Gravity, CameraSpeed,
 *                 ComputedForce, MinComputedForce, ForceA, ForceB, ForceC, Treshold, PatternRange, InitialHeight,
 *                 FrameRate, FixedStep
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game scene in code. Build creates every object and wires the managers together by
/// direct field assignment. The private helpers below each make one repeated shape (a collider box,
/// a pooled effect, a hidden sprite, a themed element), so Build stays a flat list of steps.
/// </summary>
public static class GameScene
{
	// creation order is Awake/Start order: managers and GameStateManager before GameManager,
	// GameManager before PatternManager, the ball's SkinRenderer before any ColorElement
	public static void Build()
	{
		// PoolsManager is created first, so its Awake runs ahead of every component added later in
		// Build.
		Kit.Obj("PoolsManager").AddComponent<PoolsManager>();
		Canvas canvas = Kit.Canvas("GameCanvas");
		Transform c = canvas.transform;
		// The LevelManager is built under the game canvas. The pause, dead, game over, theme and
		// ads buttons below call into it.
		LevelManager lm = Kit.LevelManager(c);

		// camera rig: CameraMovement moves the rig, shakers move the camera child and reset it to local 0
		GameObject rig = Kit.Obj("CameraRig");
		// The rig sits at x 4.5, the centre of the 9-wide play area (world x 0..9). At z -10 the
		// camera is in front of the z 0 gameplay plane.
		rig.transform.position = new Vector3(4.5f, 8f, -10f);
		// CameraMovement drives the rig, so everything parented to rig.transform below scrolls
		// with the view.
		CameraMovement camMove = rig.AddComponent<CameraMovement>();
		Rigidbody2D rigBody = rig.AddComponent<Rigidbody2D>();
		rigBody.isKinematic = true; // the walls and recycling triggers below ride on it
		GameObject camObj = Kit.Obj("Main Camera", rig.transform);
		camObj.tag = "MainCamera";
		Camera cam = camObj.AddComponent<Camera>();
		cam.orthographic = true;
		// Size 8 makes the view 16 units tall, spanning rig y -8..8. The walls, triggers and bars
		// below are placed against those two edges.
		cam.orthographicSize = 8f;
		CameraScaler scaler = camObj.AddComponent<CameraScaler>();
		scaler.viewPortCamera = Kit.Obj("ViewPortCamera", rig.transform);
		scaler.viewPortCamera.AddComponent<Camera>();
		// The viewport camera is kept inactive, so only the main camera renders from the start.
		scaler.viewPortCamera.SetActive(false);
		// BorderCanvas is not parented to the rig, unlike the WorldCanvas on the next line, which
		// moves with the camera.
		scaler.borderCanvas = Kit.Canvas("BorderCanvas").gameObject;
		Kit.Obj("WorldCanvas", rig.transform).AddComponent<Canvas>().gameObject.AddComponent<GameUICanvas>();

		ShakeManager shake = Kit.Obj("ShakeManager").AddComponent<ShakeManager>();
		shake.shakerPrefab = Kit.Prefab("Shaker").AddComponent<Shaker>();
		// The camera reference is set once, on the prefab's Shaker.
		shake.shakerPrefab.mainCamera = cam;

		// walls (left, right, top) and the recycling triggers follow the camera
		var walls = new BoxCollider2D[3];
		// Each side wall is 1 thick at rig x ±5, so its inner face sits at ±4.5. With the rig at x
		// 4.5 that is world x 0 and 9, the same width as the start floor, the safety bar and the
		// glass.
		walls[0] = Box("LeftWall", rig.transform, -5f, 0f, 1f, 40f, Layers.ScreenWalls);
		walls[1] = Box("RightWall", rig.transform, 5f, 0f, 1f, 40f, Layers.ScreenWalls);
		// The top wall spans rig y 8..9, just above the view's top edge at 8.
		walls[2] = Box("TopWall", rig.transform, 0f, 8.5f, 11f, 1f, Layers.TopWall);
		walls[0].tag = walls[1].tag = "Wall";
		walls[2].tag = "TopWall";
		// Layer 0 is Unity's Default layer. This trigger at rig y -10 is 2 units below the bottom
		// of the view, and the two re-pooling triggers at -12 are 2 further down. Anything leaving
		// the bottom of the view crosses -10 before -12.
		Box("PatternManagerTrigger", rig.transform, 0f, -10f, 20f, 1f, 0, true).gameObject.AddComponent<PatternManagerTrigger>();
		Box("RePooler", rig.transform, 0f, -12f, 20f, 1f, Layers.RePooler, true).gameObject.AddComponent<RePooler>();
		// This is the same box and place as RePooler, but on its own layer, so the two recyclers
		// can be told apart by layer.
		Box("StarGeneratorRepooler", rig.transform, 0f, -12f, 20f, 1f, Layers.StarGeneratorRepooler, true).gameObject.AddComponent<StarGeneratorRepooler>();
		// The safety bar spans rig y -8.0..-7.8, on the bottom edge of the view and under the
		// lowest bottom bar. It starts inactive and is handed to ControlReferences in
		// BuildDevelopment.
		GameObject safetyBar = Box("SafetyBar", rig.transform, 0f, -7.9f, 9f, 0.2f, Layers.BottomBars).gameObject;
		safetyBar.SetActive(false);
		// A null parent gives z 0. The floor spans x 0..9 and y -1.4..2.6. The ball starts at y 3
		// with radius 0.35, so its lowest point (2.65) is 0.05 above the floor.
		Box("StartFloor", null, 4.5f, 0.6f, 9f, 4f, Layers.ScreenWalls); // the ball rests here until the first swipe

		// 15 bottom bars, 5 rows x 3 columns; row 4 is the lowest (filled first)
		BottomBarManager bars = Kit.Obj("BottomBarManager").AddComponent<BottomBarManager>();
		bars.bottomBarPlusExplosion = Juice("BottomBarPlusExplosion");
		for (int i = 0; i < 15; i++)
		{
			// The column is i % 3 - 1, that is -1, 0 or 1, times 3 for x -3, 0 or 3; the row is i
			// / 3. For example, i = 0 gives x -3 and y -7.6 + 4 * 0.4 = -6.0 (top row), and i = 14
			// gives x 3 and y -7.6 (bottom row). Bars 2.9 wide at 3 spacing leave 0.1 gaps; bars
			// 0.3 tall at 0.4 spacing leave 0.1 between rows.
			BoxCollider2D bar = Box("BottomBar" + i, rig.transform, (i % 3 - 1) * 3f, -7.6f + (4 - i / 3) * 0.4f, 2.9f, 0.3f, Layers.BottomBars);
			bar.tag = "BottomBar";
			bar.gameObject.AddComponent<SpriteRenderer>();
			bar.gameObject.SetActive(false);
			// rawBottomBars must have at least 15 slots. Slot i holds the bar placed from the same
			// i.
			bars.rawBottomBars[i] = bar.gameObject;
		}

		ItemsManager items = Kit.Obj("ItemsManager").AddComponent<ItemsManager>();
		// itemDB.data is indexed by DoubleTapItem value, so its entries must be in the enum's
		// order.
		ItemData[] data = Assets.itemDB.data;
		items.ghostItem = data[(int)DoubleTapItem.Ghost];
		items.forceFieldItem = data[(int)DoubleTapItem.ForceField];
		items.coinPickerItem = data[(int)DoubleTapItem.CoinPicker];
		items.barsByCoinsItem = data[(int)DoubleTapItem.BarsByCoins];
		// The button ids are the enum values, matching the ItemButtonN index set in the button
		// loop further down.
		items.forceFieldButtonId = (int)DoubleTapItem.ForceField;
		items.ghostButtonId = (int)DoubleTapItem.Ghost;

		GameStateManager gsm = Kit.Obj("GameStateManager").AddComponent<GameStateManager>();

		// The ball is built after GameStateManager and before GameManager. Its SkinRenderer is
		// created inside BuildBall, ahead of the ColorElements added at the end of Build.
		Ball ball = BuildBall(cam, camMove, bars, items, shake, walls);

		GameObject gmObj = Kit.Obj("GameManager");
		GameManager gm = gmObj.AddComponent<GameManager>();
		// The SettingsController lives on the GameManager object but is handed to the ball.
		ball.settingsController = gmObj.AddComponent<SettingsController>();
		// gm gets the ball's own Rigidbody2D, transform and BallInput, so the ball and the
		// GameManager act on the same body.
		gm.rb = ball.rb;
		gm.ballTransform = ball.transform;
		gm.ballInput = ball.GetComponent<BallInput>();
		gm.skinDb = Assets.skinDB;
		gm.gStateManager = gsm;
		gm.cameraScript = camMove;
		gm.timeToDisplayCheckpointPanel = 1f;
		gm.timeToLoadBuffSelection = 2f;
		gm.timeToReloadLevel = 1f;
		gm.rewardedAds = true;

		PatternManager pm = Kit.Obj("PatternManager").AddComponent<PatternManager>();
		pm.gm = gm;
		pm.player = ball;
		pm.maxPatterns = 10;
		pm.checkpointMode = PatternManager.CheckpointMode.Checkpoint;
		pm.incrementalProbs = true;
		// Elements.Wire receives the PatternManager only after its gm and player are set.
		Elements.Wire(pm);
		gm.patternManager = pm;

		ScoreLinesManager lines = Kit.Obj("ScoreLinesManager").AddComponent<ScoreLinesManager>();
		// x 4.5 is the centre of the play area.
		lines.transform.position = new Vector3(4.5f, 0f, 0f);
		lines.highScoreLinePrefab = HighScoreLinePrefab();
		gm.scoreLineManager = lines;

		AdsManager ads = Kit.Obj("AdsManager").AddComponent<AdsManager>();
		ads.levelManager = lm;
		ads.gm = gm;
		ads.rewardInSameScene = true; // the video checkpoint rewards in the run (Checkpoint.GivePlayerAReward)
		gm.adsManager = ads;

		UnlockColorTheme themeUnlock = Kit.Obj("UnlockColorTheme").AddComponent<UnlockColorTheme>();

		// ---- UI
		UIManager ui = Kit.Obj("UIManager").AddComponent<UIManager>();
		gm.ui = ui;
		// The controller was created in BuildBall. It gets the UIManager only here because the UI
		// is made after the ball.
		ball.itemsAndPowerUpsController.ui = ui;

		GameObject hud = Kit.Canvas("InGameUICanvas").gameObject;
		Transform h = hud.transform;
		ui.inGameUICanvas = hud;
		ui.heightText = Kit.Text("HeightText", h, "0 m");
		ui.livesText = Kit.Text("LivesText", h, "x0");
		ui.coinScoreDisplay = Kit.Text("CoinsText", h, "x0");
		Kit.Button("PauseButton", h, gm.TogglePause);
		// There is one button per DoubleTapItem value. The loop casts i back to the enum, which
		// works only while the enum's values run 0, 1, 2… without gaps.
		items.buttons = new ItemButton[System.Enum.GetValues(typeof(DoubleTapItem)).Length];
		for (int i = 0; i < items.buttons.Length; i++)
		{
			// The button is made with no action because its ItemButton does not exist yet; Press
			// is added as a listener once it does.
			Button b = Kit.Button("ItemButton" + i, h, null);
			ItemButton ib = b.gameObject.AddComponent<ItemButton>();
			ib.item = (DoubleTapItem)i;
			b.onClick.AddListener(ib.Press);
			Kit.Text("ItemButton" + i + "Label", b.transform, ((DoubleTapItem)i).ToString());
			items.buttons[i] = ib;
		}

		// These texts sit on the game canvas c, not under the HUD, so switching the HUD object off
		// leaves them in place.
		ui.startingHeightDisplay = Faded(Kit.Text("StartingHeightText", c));
		ui.stageDisplay = Faded(Kit.Text("StageText", c));
		ui.stageCompleteDisplay = Faded(Kit.Text("StageCompleteText", c));
		// The Fader is read back from the same object that Faded just added it to.
		ui.stageCompleteFader = ui.stageCompleteDisplay.GetComponent<Fader>();
		// The text is built, given a Fader, and then switched off, so it starts hidden.
		ui.stageCompleteDisplay.gameObject.SetActive(false);
		ui.finalHeightDisplay = Faded(Kit.Text("FinalHeightText", c));
		ui.finalHegihtFader = ui.finalHeightDisplay.GetComponent<Fader>();
		ui.finalHeightDisplay.gameObject.SetActive(false);

		Button startButton = Kit.Button("StartInstructionsButton", c, gm.SwipeToStart);
		startButton.gameObject.AddComponent<Fader>();
		// The instruction text is a child of the button, so it hides together with the button.
		Kit.Text("StartInstructionsText", startButton.transform, "Swipe to start");
		ui.startInstructionsButton = startButton.gameObject;
		ui.tutorial = Kit.Panel("TutorialPanel", c, false);
		// The finger and both dotted lines are children of the tutorial panel, so they are hidden
		// whenever it is.
		ui.fingerFader = Kit.Panel("Finger", ui.tutorial.transform, true).AddComponent<Fader>();
		ui.dottedLineFader = new[] {
			Kit.Panel("DottedLine1", ui.tutorial.transform, true).AddComponent<Fader>(),
			Kit.Panel("DottedLine2", ui.tutorial.transform, true).AddComponent<Fader>() };
		// TutorialController gets the same panel object that UIManager holds.
		Kit.Obj("TutorialController").AddComponent<TutorialController>().tut = ui.tutorial;

		ui.bigPanel = Kit.Panel("BigPanel", c);
		ui.pausePanel = Kit.Panel("PausePanel", c);
		// The pause panel holds two contents: the pause title and buttons, and ColorChangeContent,
		// which starts off.
		ui.pauseContent = Kit.Obj("PauseContent", ui.pausePanel.transform);
		Kit.Text("PauseTitle", ui.pauseContent.transform, "Paused");
		Kit.Button("ResumeButton", ui.pauseContent.transform, gm.TogglePause);
		Kit.Button("PauseMenuButton", ui.pauseContent.transform, lm.QuitGamePlay);
		ui.colorChangeContent = Kit.Obj("ColorChangeContent", ui.pausePanel.transform);
		ui.colorChangeContent.SetActive(false);

		// The chained assignment stores the panel in ui.playerDeadPanel and in the local dead at
		// once.
		GameObject dead = ui.playerDeadPanel = Kit.Panel("PlayerDeadPanel", c);
		Transform d = dead.transform;
		ui.gameOverCurrentScoreText = Kit.Text("DeadHeightText", d);
		ui.highScoreText = Kit.Text("DeadBestText", d);
		Kit.Button("ContinueButton", d, lm.ContinueAfterCheckpointButton); // replays the stage from the state saved on death
		Kit.Button("DeadChangeSkinButton", d, lm.ChangeSkinFromDeadPlayer);
		Kit.Button("TryYourLuckButton", d, gm.LoadTryYourLuckButton);
		Kit.Button("DeadMenuButton", d, lm.QuitGamePlay);
		// The rate-us panels are nested in the dead and game-over panels, so each can only show
		// while its parent does.
		ui.rateusPanelDeadPlayer = Kit.Panel("RateUsDeadPanel", d);

		GameObject over = ui.gameOverPanel = Kit.Panel("GameOverPanel", c);
		Transform o = over.transform;
		Kit.Text("GameOverTitle", o, "Game Over");
		ui.finalTimeDisplay = Kit.Text("FinalTimeText", o);
		ui.maxGameRunHeightNoHighScore = Kit.Text("MaxHeightText", o);
		ui.highscorePanel = Kit.Panel("HighscorePanel", o);
		// The record text sits inside HighscorePanel, while MaxHeightText sits directly on the
		// game-over panel. UIManager receives both.
		ui.maxGameRunHeightWithHighScore = Kit.Text("MaxHeightRecordText", ui.highscorePanel.transform);
		ui.gameRunCoins = Kit.Text("RunCoinsText", o);
		ui.totalCoinScore = Kit.Text("TotalCoinsText", o);
		Kit.Button("NewGameButton", o, lm.LoadNewGameButton);
		Kit.Button("GameOverMenuButton", o, lm.GoToMenu);
		ui.rateusPanelGameOver = Kit.Panel("RateUsGameOverPanel", o);
		ui.checkpointPanel = Kit.Panel("CheckpointPanel", c);

		GameObject theme = themeUnlock.unlockedThemePanel = Kit.Panel("ThemePanel", c);
		Kit.Text("ThemeTitle", theme.transform, "New theme unlocked");
		themeUnlock.unlockedColorThemeName = Kit.Text("ThemeNameText", theme.transform);
		// There are two Faders: one on the whole theme panel and one on the theme name text.
		themeUnlock.faders = new[] { theme.AddComponent<Fader>(), themeUnlock.unlockedColorThemeName.gameObject.AddComponent<Fader>() };
		Kit.Button("TryThemeButton", theme.transform, themeUnlock.TryNewTheme);
		Button close = Kit.Button("CloseThemeButton", theme.transform, themeUnlock.FadeOut);
		close.onClick.AddListener(() => lm.LoadLevel("Buff Selection")); // nothing in code moves on after the theme panel

		// The ads message, the error text and the continue button are all created and then
		// switched off.
		ads.adsMessage = Kit.Text("AdsMessageText", c);
		ads.adsMessage.gameObject.SetActive(false);
		ads.AdsErroMessge = Kit.Text("AdsErrorText", c, "Ad could not be shown").gameObject;
		ads.AdsErroMessge.SetActive(false);
		// This button loads the same "Buff Selection" scene as the second CloseThemeButton
		// listener.
		ads.continueButton = Kit.Button("AdsContinueButton", c, () => lm.LoadLevel("Buff Selection")).gameObject;
		ads.continueButton.SetActive(false);

		// BuildDevelopment runs after the HUD and safety bar exist because ControlReferences is
		// given both.
		BuildDevelopment(ball, camMove, pm, gm, safetyBar, hud);

		// boss: the BossManager and its bosses, with a health bar that shows while the boss is on
		BossManager bm = Elements.BuildBoss();
		foreach (Boss boss in bm.bosses)
		{
			// Each boss gets its own bar as a child, so the bar moves with that boss. An empty
			// bosses collection adds no bars.
			GameObject hb = Kit.Obj("BossHealthBar", boss.transform);
			HealthBar health = hb.AddComponent<HealthBar>();
			// health.bar is the Image on the bar object itself.
			health.bar = hb.AddComponent<Image>();
			health.speed = 1f;
			boss.healthBar = health;
		}

		// theme colours, after the SkinRenderer
		Colored(camObj, ColorElementType.CameraBG, ThemeElement.background).camera = cam;
		// Each of the three walls gains its SpriteRenderer only here, for the border colour.
		foreach (BoxCollider2D w in walls)
			Colored(w.gameObject, ColorElementType.Sprite, ThemeElement.borders).spriteRend = w.gameObject.AddComponent<SpriteRenderer>();
		ColorElement hurt = Colored(ball.hurtParticles.gameObject, ColorElementType.ParticleSystem, ThemeElement.projectile1);
		hurt.pSystem = ball.hurtParticles;
		hurt.skinDependent = true;
	}

	/// <summary>
	/// Builds the player ball: body and collider, skin child, Ball fields, input, the items
	/// controller with its coin picker and force field children, and camera shake. It returns the
	/// Ball, whose components Build then reads back with GetComponent.
	/// </summary>
	static Ball BuildBall(Camera cam, CameraMovement camMove, BottomBarManager bars, ItemsManager items, ShakeManager shake, BoxCollider2D[] walls)
	{
		GameObject go = Kit.Obj("Ball");
		go.tag = "Player";
		go.layer = Layers.Player;
		go.transform.position = new Vector3(4.5f, 3f, 0f);
		Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
		rb.gravityScale = 2f;
		rb.drag = 3f;
		rb.angularDrag = 0.08f;
		CircleCollider2D col = go.AddComponent<CircleCollider2D>();
		// The radius 0.35 is also copied into ball.radius below. Being a float copy, it does not
		// follow later changes to col.radius.
		col.radius = 0.35f;

		// the skin sits on a child so its scale leaves the collider alone
		GameObject skin = Kit.Obj("Skin", go.transform);
		SkinRenderer sr = skin.AddComponent<SkinRenderer>();
		sr.skinDb = Assets.skinDB;
		sr.rend = skin.AddComponent<SpriteRenderer>();

		Ball ball = go.AddComponent<Ball>();
		ball.rb = rb;
		ball.circleCol = col;
		ball.radius = col.radius;
		ball.currentPatternName = ""; // a serialized string field: Unity gives "" until the ball enters a pattern
		ball.rend = sr.rend;
		// force, topVelocity and maxVelocity are all 25, the same as input.swipeForce further
		// down.
		ball.force = 25f;
		ball.topVelocity = 25f;
		ball.maxVelocity = 25f;
		ball.minVelocityToSparks = 3f;
		ball.baseCoinReward = 100;
		ball.grabWallsBreakForce = 50f;
		ball.darknessTimeUnit = 1f;
		ball.shakeManager = shake;
		ball.wallsColliders = walls;
		// There are three separate materials: the ball and the walls both bounce 0.5, while
		// NoBounce has no bounce and friction 1.
		ball.ballMaterial = new PhysicsMaterial2D("Ball") { bounciness = 0.5f };
		ball.wallsMaterial = new PhysicsMaterial2D("Walls") { bounciness = 0.5f };
		ball.noBounceMaterial = new PhysicsMaterial2D("NoBounce") { bounciness = 0f, friction = 1f };
		ball.debouncerTimer = new Timer(4f);
		ball.sparks = Juice("Sparks");
		ball.coinHoop = Juice("CoinHoop");
		ball.rankedForceFieldExplosion = Juice("RankedForceFieldExplosion");
		ball.rewardCoinExplosion = Juice("RewardCoinExplosion");
		ball.deadExplosion = Juice("DeadExplosion");
		ball.scoreLineExplosion = Juice("ScoreLineExplosion");
		ball.glassExplosion = Juice("GlassExplosion");
		ball.shiftGravityExplosion = Juice("ShiftGravityExplosion");
		ball.darknessExplosion = Juice("DarknessExplosion");
		ball.inTeleportingProjectileExplosion = Juice("InTeleportExplosion");
		ball.outTeleportingProjectileExplosion = Juice("OutTeleportExplosion");
		// The freeze sprite, darkness mask and death zone are children of the ball, so they move
		// with it. Sprite returns them inactive.
		ball.freezeSprite = Sprite("FreezeSprite", go.transform);
		ball.darknessMask = Sprite("DarknessMask", go.transform);
		ball.ballParticleDeathZone = Sprite("BallParticleDeathZone", go.transform);
		ball.deadUpwardParticles = Kit.Obj("DeadUpwardParticles"); // outside the ball, which hides itself on death
		ball.deadUpwardParticles.AddComponent<ParticleSystem>();
		ball.deadUpwardParticles.SetActive(false);
		ball.playerHoop = Kit.Prefab("PlayerHoop");
		ball.playerHoop.AddComponent<SpriteRenderer>();
		// The waves generator and each Wave are prefabs. The Wave's TimedDestruction gets 1, the
		// same value as wg.timeToDestroy.
		GameObject waves = Kit.Prefab("WavesGenerator");
		BackgroundWavesGenerator wg = waves.AddComponent<BackgroundWavesGenerator>();
		wg.wavesRate = 0.2f;
		wg.timeToDestroy = 1f;
		wg.wavesPrefab = Kit.Prefab("Wave");
		wg.wavesPrefab.AddComponent<SpriteRenderer>();
		wg.wavesPrefab.AddComponent<TimedDestruction>().timeToDestroy = 1f;
		ball.wavesGenerator = waves;
		Kit.Fill(ball); // coin animator, trail, particle systems

		BallInput input = go.AddComponent<BallInput>();
		input.inputMode = BallInput.InputMode.Swipe;
		input.swipeForce = 25f;
		// f0..f5 rise in equal steps of 0.15, from 0.05 to 0.8.
		input.f0 = 0.05f; input.f1 = 0.2f; input.f2 = 0.35f; input.f3 = 0.5f; input.f4 = 0.65f; input.f5 = 0.8f;
		input.tapWindow = 0.3f;

		ItemsAndPowerUpsController ipc = go.AddComponent<ItemsAndPowerUpsController>();
		// The same controller instance is stored as the ball's controller and as the input's
		// tapSkills.
		ball.itemsAndPowerUpsController = input.tapSkills = ipc;
		ipc.itemsManager = items;
		ipc.ballRB = rb;
		ipc.bottomBarManager = bars;
		ipc.cameraMovement = camMove;
		ipc.ballFX = Sprite("SlowTimeFX", go.transform);
		ipc.rankedForceField = Sprite("RankedForceField", go.transform);
		ipc.ghostTime = 3f;
		ipc.forceFieldTime = 5f;
		ipc.coinPickerTime = 6f;
		ipc.smallSizeTime = 6f;
		ipc.noGravitytime = 4f;
		ipc.reverseGravitytime = 4f;
		ipc.ballSizeTime = 6f;
		ipc.bigSizeScale = 1.5f;
		ipc.smallSizeScale = 0.6f;
		ipc.grabWallsTime = 5f;
		ipc.scoreMultiplierDisplay = Juice("ScoreMultiplierDisplay");
		ipc.forceFieldExplosion = Juice("ForceFieldExplosion");

		GameObject picker = Kit.Obj("CoinPicker", go.transform);
		picker.layer = Layers.PlayerItems;
		CoinPicker cp = picker.AddComponent<CoinPicker>();
		cp.col = picker.AddComponent<CircleCollider2D>();
		cp.col.isTrigger = true;
		cp.col.radius = 1.5f;
		PointEffector2D pull = picker.AddComponent<PointEffector2D>();
		// A negative magnitude makes the effector pull toward its centre. The mask 1 <<
		// Collectables limits the pull to objects on that layer inside the 1.5-radius trigger.
		pull.forceMagnitude = -30f;
		pull.colliderMask = 1 << Layers.Collectables;
		// The picker starts inactive; ipc.coinPicker keeps the reference to it.
		picker.SetActive(false);
		ipc.coinPicker = cp;

		GameObject field = Kit.Obj("ForceField", go.transform);
		field.layer = Layers.PlayerItems;
		CircleCollider2D fieldCol = field.AddComponent<CircleCollider2D>();
		fieldCol.isTrigger = true;
		// A positive magnitude pushes away, with the same 40 given to bpe.forceFieldForce.
		field.AddComponent<PointEffector2D>().forceMagnitude = 40f;
		BallPointEffector bpe = field.AddComponent<BallPointEffector>();
		bpe.type = BallPointEffectorType.forceField;
		bpe.forceFieldRadius = 2f;
		bpe.forceFieldForce = 40f;
		// The mask ORs three layer bits, so obstacles, projectiles and enemies are all selected.
		bpe.forceFieldMask = (1 << Layers.Obstacles) | (1 << Layers.Projectile) | (1 << Layers.Enemy);
		field.AddComponent<SpriteRenderer>();
		field.SetActive(false);
		ipc.forceField = field;
		Kit.Fill(ipc); // icons, particles, ghost sound

		CamShakeSimple camShake = go.AddComponent<CamShakeSimple>();
		camShake.mainCamera = cam;
		camShake.shakeLimit = 0.3f;
		return ball;
	}

	/// <summary>
	/// Builds the development tools: a DevelopmentSettingsManager pointed at the ball, its input,
	/// the camera, the patterns and the game manager, plus an inactive DevCanvas whose two pages of
	/// buttons call into it.
	/// </summary>
	static void BuildDevelopment(Ball ball, CameraMovement camMove, PatternManager pm, GameManager gm, GameObject safetyBar, GameObject hud)
	{
		DevelopmentSettingsManager dev = Kit.Obj("DevelopmentSettingsManager").AddComponent<DevelopmentSettingsManager>();
		dev.ball = ball;
		dev.ballInput = ball.GetComponent<BallInput>();
		dev.cameraMovement = camMove;
		dev.pm = pm;
		dev.gm = gm;

		// the development canvas starts off; DevelopmentControl switches ControlReferences.canvases on in this scene
		GameObject devCanvas = Kit.Canvas("DevCanvas").gameObject;
		devCanvas.SetActive(false);
		ControlReferences refs = Kit.Obj("ControlReferences").AddComponent<ControlReferences>();
		// The HUD and the dev canvas are grouped with the safety bar that Build created.
		refs.canvases = new[] { hud, devCanvas };
		refs.safetyBar = safetyBar;
		Transform dc = devCanvas.transform;
		pm.patternDisplayText = Kit.Text("PatternText", dc);
		pm.experienceText = Kit.Text("ExperienceText", dc);
		Kit.Button("DevSettingsButton", dc, dev.OpenSttingsPanel);

		dev.panel = Kit.Panel("DevSettingsPanel", dc);
		// Page 2 is a child of page 1's panel, so it can only show while page 1's panel is active.
		dev.panel2 = Kit.Panel("DevSettingsPanel2", dev.panel.transform);
		Transform p = dev.panel.transform, p2 = dev.panel2.transform;
		Kit.Button("DevCloseButton", p, dev.ClosePlayerPrefsPanel);
		Kit.Button("DevDefaultsButton", p, dev.SetDefaultsButton);
		Kit.Button("DevSaveButton", p, dev.SavePlayerPrefsButton);
		Kit.Button("DevPage2Button", p, dev.ShowPanel2);
		Kit.Button("DevPage1Button", p2, dev.HidePanel2);
		// The amounts are fixed: 100 coins or 1 life per click.
		Kit.Button("AddCoinsButton", p, () => dev.AddCoins(100));
		Kit.Button("AddLivesButton", p, () => dev.AddLives(1));
		dev.inputMethodText = Kit.Text("DevInputMethodText", p);
		Kit.Button("DevInputMethodButton", p, dev.ToggleInputMethodButton);
		dev.patternCustomArrayText = Kit.Text("DevCustomArrayText", p2);
		Kit.Button("DevCustomArrayButton", p2, dev.PatternCustomArrayToggle);
		// Each Setting call makes a plus and a minus button and returns the value Text stored on
		// dev. The first eleven rows go on page 1 (p) and the last four on page 2 (p2).
		dev.swipeForceText = Setting(p, "Force", dev.ForcePlus, dev.ForceMinus);
		dev.dragText = Setting(p, "Drag", dev.DragPlus, dev.DragMinus);
		dev.angularDragText = Setting(p, "AngularDrag", dev.AngularDragPlus, dev.AngularDragMinus);
		dev.gravityText = Setting(p, "Gravity", dev.GravityPlus, dev.GravityMinus);
		dev.cameraSpeedText = Setting(p, "CameraSpeed", dev.CameraSpeedPlus, dev.CameraSpeedMinus);
		dev.computedSwipeForceText = Setting(p, "ComputedForce", dev.ComputedSwipeForcePlus, dev.ComputedSwipeForceMinus);
		dev.minComputedSwipeForceText = Setting(p, "MinComputedForce", dev.MinComputedSwipeForcePlus, dev.MinComputedSwipeForceMinus);
		dev.computedForceAText = Setting(p, "ForceA", dev.ComputedForceAPlus, dev.ComputedForceAMinus);
		dev.computedForceBText = Setting(p, "ForceB", dev.computedForceBPlus, dev.computedForceBMinus);
		dev.computedForceCText = Setting(p, "ForceC", dev.computedForceCPlus, dev.computedForceCMinus);
		dev.minForcetresholdText = Setting(p, "Treshold", dev.MinForceTresholdPlus, dev.MinForceTresholdMinus);
		dev.patternRangeSelectorText = Setting(p2, "PatternRange", dev.PatternRangeSelectorPlus, dev.PatternRangeSelectorMinus);
		dev.initialHeightText = Setting(p2, "InitialHeight", dev.InitialHeightPlus, dev.InitialHeightMinus);
		dev.frameRateText = Setting(p2, "FrameRate", dev.FrameRatePlus, dev.FrameRateMinus);
		dev.fixedUpdateRateText = Setting(p2, "FixedStep", dev.FixedUpdateRatePlus, dev.FixedUpdateRateMinus);
		dev.visualQualityText = Kit.Text("DevVisualQualityText", p2);
	}

	// a settings row: its value Text and the +/- buttons
	static Text Setting(Transform parent, string name, UnityAction plus, UnityAction minus)
	{
		// For name "Force" these become "DevForcePlusButton", "DevForceMinusButton" and, below,
		// "DevForceText".
		Kit.Button("Dev" + name + "PlusButton", parent, plus);
		Kit.Button("Dev" + name + "MinusButton", parent, minus);
		return Kit.Text("Dev" + name + "Text", parent);
	}

	// the high-score line: its label and a breakable glass whose broken copy holds pieces with bodies
	static HighScoreLine HighScoreLinePrefab()
	{
		GameObject go = Kit.Prefab("HighScoreLine");
		HighScoreLine line = Kit.Add<HighScoreLine>(go);
		// The glass is a 9-wide trigger on the Glass layer, parented to the prefab root.
		BoxCollider2D glassCol = Box("ScoreLineGlass", go.transform, 0f, 0f, 9f, 0.2f, Layers.Glass, true);
		glassCol.tag = "ScoreLineGlass";
		ScoreLineGlass glass = glassCol.gameObject.AddComponent<ScoreLineGlass>();
		glass.force = 4f;
		glass.velocityTreshold = 2f;
		glass.brokenGlassPrefab = Kit.Prefab("BrokenScoreLineGlass");
		// The broken copy's TimedDestruction is given 3, against 1 for each Wave.
		glass.brokenGlassPrefab.AddComponent<TimedDestruction>().timeToDestroy = 3f;
		for (int i = 0; i < 4; i++)
		{
			// The piece centres are x -3.4, -1.15, 1.1 and 3.35. At 2 wide they cover about
			// -4.4..4.35 under the 9-wide glass. Each piece is a solid collider with its own
			// Rigidbody2D, so the pieces move separately.
			BoxCollider2D piece = Box("GlassPiece" + i, glass.brokenGlassPrefab.transform, -3.4f + i * 2.25f, 0f, 2f, 0.2f, Layers.Glass);
			piece.gameObject.AddComponent<Rigidbody2D>();
			piece.gameObject.AddComponent<SpriteRenderer>();
		}
		return line;
	}

	static BoxCollider2D Box(string name, Transform parent, float x, float y, float w, float hgt, int layer, bool trigger = false)
	{
		GameObject go = Kit.Obj(name, parent);
		go.layer = layer;
		// With a parent, z is -parent.position.z, read once at creation. For the rig at z -10 the
		// child gets local z 10, which is world z 0 while the rig is neither rotated nor scaled. A
		// later change to the parent's z moves the child off 0 again.
		go.transform.localPosition = new Vector3(x, y, parent == null ? 0f : -parent.position.z);
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, hgt);
		box.isTrigger = trigger;
		return box;
	}

	static StandardJuice Juice(string name)
	{
		StandardJuice j = Kit.Add<StandardJuice>(Kit.Prefab(name));
		// The renderer time 0.5 is shorter than the return-to-pool time 0.6 for every effect made
		// here.
		j.returnToPoolTime = 0.6f;
		j.rendererTime = 0.5f;
		return j;
	}

	static GameObject Sprite(string name, Transform parent)
	{
		GameObject go = Kit.Obj(name, parent);
		go.AddComponent<SpriteRenderer>();
		// The sprite object is returned inactive, so callers get a hidden child.
		go.SetActive(false);
		return go;
	}

	static Text Faded(Text t)
	{
		// It returns the same Text, so it can wrap a Kit.Text call inline.
		t.gameObject.AddComponent<Fader>();
		return t;
	}

	static ColorElement Colored(GameObject go, ColorElementType type, ThemeElement element)
	{
		// Each call adds a new ColorElement, so calling it twice on one object gives that object
		// two.
		ColorElement ce = go.AddComponent<ColorElement>();
		ce.elementType = type;
		ce.themeElement = element;
		return ce;
	}
}
