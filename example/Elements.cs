/*
 * Builds every game element as a prefab made in code, with blank renderers and simple colliders.
 * Each one is stored in the GameElementsDB field that has the same name as its PrefabEnum value.
 * Create first makes the shared juices and the glass shards, then the obstacles, pickups, guns,
 * mills, traps and mines, and last the patterns. Later groups read static fields that earlier
 * groups set: plainShot from CreateGuns feeds the mill guns and the boss guns, and db.bottomBarPU
 * feeds the reward launcher. BuildBoss runs separately and needs Create to have run, because its
 * bosses use plainShot, fire, explosion and missed.
 */
using System.Reflection;
using UnityEngine;

// The game elements as plain prefabs (blank art, simple colliders): a GameElement for every PrefabEnum value
// in a GameElementsDB, the projectiles, juices and pickups they use, and the scene's bosses.
// The pattern DB and the special patterns are in Patterns.cs.
public static partial class Elements
{
	/// <summary>
	/// El fills this through reflection. Any element built with register false stays out of it.
	/// </summary>
	public static GameElementsDB db;
	public static TALPatternDB patternDB;

	// Unity's built-in layer; the game's own layers are in src/Layers.cs
	const int Default = 0;

	/// <summary>
	/// Set at the start of Create, before any element that takes them is built.
	/// </summary>
	static StandardJuice fire, explosion, missed, glassJuice, timerJuice;
	/// <summary>
	/// The pool of shard pieces that GlassEl gives every glass element to break into.
	/// </summary>
	static PooledObject shards;
	/// <summary>
	/// Glass piece that CageProj and the cage-capable mines hand on to build cages from.
	/// </summary>
	static GameElement cageGlass;
	/// <summary>
	/// The first shot from CreateGuns. MillGun and FakeGun reuse it, so CreateGuns must run before
	/// CreateMills, and BuildBoss must run after Create.
	/// </summary>
	static EnemyProjectile plainShot;

	public static void Create()
	{
		fire = Assets.Juice("GunFire");
		explosion = Assets.Juice("Explosion");
		missed = Assets.Juice("MissedExplosion");
		glassJuice = Assets.Juice("GlassExplosion");
		timerJuice = Assets.Juice("MineTimer");
		db = ScriptableObject.CreateInstance<GameElementsDB>();
		db.name = "GameElementsDB";

		// The field type is PooledObject, so the cast is needed to set the 2-second return time on
		// the SelfReturnToPool it holds.
		shards = Kit.Prefab("BrokenGlass").AddComponent<SelfReturnToPool>();
		((SelfReturnToPool)shards).returnToPoolTime = 2f;
		shards.gameObject.AddComponent<BrokenGlassSound>().source = shards.gameObject.AddComponent<AudioSource>();
		// Four shards are placed side by side at x = -0.75, -0.25, 0.25 and 0.75, each on the
		// glass layer with its own Rigidbody2D.
		for (int i = 0; i < 4; i++)
		{
			GameObject s = Part(shards.transform, "Shard" + i, -0.75f + i * 0.5f, 0f, Layers.Glass);
			s.AddComponent<Rigidbody2D>();
			s.AddComponent<SpriteRenderer>();
		}
		// Built after the shards because GlassEl reads them. The cage glass uses glass_sm_h but
		// passes register false and gets its own name, so the 2-wide glass on the next line still
		// owns db.glass_sm_h.
		cageGlass = GlassEl(PrefabEnum.glass_sm_h, 0.5f, false);
		cageGlass.name = "CageGlass";
		GlassEl(PrefabEnum.glass_sm_h, 2f);
		GlassEl(PrefabEnum.glass_bg_h, 4f);

		// The groups must run in this order: CreatePickups reads db.bottomBarPU only after its own
		// power-up loop, and CreateGuns sets plainShot before CreateMills needs it.
		CreateObstacles();
		CreatePickups();
		CreateGuns();
		CreateMills();
		CreateTraps();
		CreateMinesAndTrackers();
		CreatePatterns();
	}

	// ---------------------------------------------------------------- building blocks

	static GameObject Part(Transform parent, string name, float x, float y, int layer, string tag = "Untagged", float rot = 0f)
	{
		GameObject go = Kit.Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, 0f);
		// rot is in degrees about z, so 45 turns a box into a diamond and 90 turns a horizontal
		// arm vertical.
		go.transform.localRotation = Quaternion.Euler(0f, 0f, rot);
		go.layer = layer;
		// The tag must be defined in the project; Unity throws if it is not.
		go.tag = tag;
		return go;
	}

	static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false)
	{
		BoxCollider2D b = go.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		b.isTrigger = trigger;
		return b;
	}

	static CircleCollider2D Circle(GameObject go, float r, bool trigger = false)
	{
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = r;
		c.isTrigger = trigger;
		return c;
	}

	// a solid part of an element: a child with a box (or, with h = 0, a circle of radius w)
	static GameObject Solid(GameObject parent, string name, float x, float y, float w, float h, float rot = 0f, int layer = Layers.Obstacles, string tag = "Obstacle")
	{
		// Example: MillGun passes w 0.3 and h 0, so it gets a circle of radius 0.3 rather than a
		// box.
		GameObject go = Part(parent.transform, name, x, y, layer, tag, rot);
		if (h > 0f) Box(go, w, h); else Circle(go, w);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	// the prefab root of an element, registered in the DB under its PrefabEnum name
	static GameElement El(PrefabEnum type, int layer = Layers.Obstacles, string tag = "Obstacle", bool register = true)
	{
		GameObject go = Kit.Prefab(type.ToString());
		go.layer = layer;
		go.tag = tag;
		go.AddComponent<SpriteRenderer>();
		GameElement ge = go.AddComponent<GameElement>();
		ge.type = type;
		// GetField finds only a public field named exactly after the enum value. If there is none
		// it returns null, and the SetValue call then throws. Registering a type twice keeps the
		// last element, so extra elements that reuse a type, such as the skin token and the
		// Teleport item, pass register false.
		if (register) typeof(GameElementsDB).GetField(type.ToString()).SetValue(db, ge);
		return ge;
	}

	// a small trigger on the obstacles layer, so the RePooler meets elements whose own colliders it cannot
	static void Marker(GameObject go)
	{
		// A 0.2-radius trigger at the element's centre.
		Circle(Part(go.transform, "Marker", 0f, 0f, Layers.Obstacles), 0.2f, true);
	}

	// a trigger that only the ball meets, setting off its target
	static ExternalTrigger Trigger(GameObject parent, float x, float y, float r, MonoBehaviour target)
	{
		GameObject go = Part(parent.transform, "ExternalTrigger", x, y, Layers.BallOnly);
		Circle(go, r, true);
		ExternalTrigger et = go.AddComponent<ExternalTrigger>();
		// The single target is what the ball sets off, e.g. the spike gun of the holders, a
		// proximity mine or the mace.
		et.targets = new MonoBehaviour[] { target };
		return et;
	}

	static SelfShaker Shaker(GameObject go, float duration)
	{
		SelfShaker s = go.AddComponent<SelfShaker>();
		s.duration = duration;
		return s;
	}

	static GameElement GlassEl(PrefabEnum t, float w, bool register = true)
	{
		GameElement ge = El(t, Layers.Glass, "Glass", register);
		UnbrokenGlass g = ge.gameObject.AddComponent<UnbrokenGlass>();
		// A solid box w by 0.2: 0.5 wide for the cage glass, 2 or 4 for the placed glass.
		g.collider = Box(ge.gameObject, w, 0.2f);
		g.brokenGlassPrefabs = new PooledObject[] { shards };
		g.force = 3f;
		g.velocityTreshold = 3f;
		g.glassExplosion = glassJuice;
		return ge;
	}

	// ---------------------------------------------------------------- platforms, pickups, specials

	static void CreateObstacles()
	{
		// These two bars carry their collider on the root itself, not on a Solid child.
		El(PrefabEnum.bar_st_h).gameObject.AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.3f);
		El(PrefabEnum.bar_long).gameObject.AddComponent<BoxCollider2D>().size = new Vector2(6f, 0.3f);
		Circle(El(PrefabEnum.bouncer_circle).gameObject, 0.6f);
		Solid(El(PrefabEnum.bouncer_triangle).gameObject, "Triangle", 0f, 0f, 1f, 1f, 45f);
		Solid(El(PrefabEnum.diamond_sm).gameObject, "Diamond", 0f, 0f, 0.6f, 0.6f, 45f);
		GameObject sm = El(PrefabEnum.ballOnlyBarSm, Layers.BallOnly).gameObject;
		Box(sm, 2f, 0.3f);
		Marker(sm);
		GameObject bg = El(PrefabEnum.ballOnlyBarBg, Layers.BallOnly).gameObject;
		Box(bg, 5f, 0.3f);
		Marker(bg);

		MovingBar mb = Solid(El(PrefabEnum.bar_dy_h).gameObject, "Bar", 0f, 0f, 2.5f, 0.3f).AddComponent<MovingBar>();
		mb.span = 1.5f;
		mb.speed = 1.5f;

		GameObject rot = El(PrefabEnum.rotator_gap).gameObject;
		rot.AddComponent<Mill>().speed = 60f;
		// Each arm is 2 wide and centred 1.4 out, so it spans 0.4 to 2.4 from the centre and
		// leaves a 0.8-wide gap in the middle.
		Solid(rot, "ArmL", -1.4f, 0f, 2f, 0.3f);
		Solid(rot, "ArmR", 1.4f, 0f, 2f, 0.3f);

		// holders: two blocks and a spike gun that fires a downward fan when the ball comes close below
		GameObject h = El(PrefabEnum.holders).gameObject;
		Solid(h, "HolderL", -1.2f, 0.5f, 0.6f, 0.6f);
		Solid(h, "HolderR", 1.2f, 0.5f, 0.6f, 0.6f);
		GameObject spike = Kit.Prefab("Spike");
		spike.layer = Layers.Spikes;
		Rigidbody2D srb = spike.AddComponent<Rigidbody2D>();
		srb.gravityScale = 0f;
		Box(spike, 0.4f, 0.1f, true);
		spike.AddComponent<SpriteRenderer>();
		SpikeProjectile sp = spike.AddComponent<SpikeProjectile>();
		sp.noContactTime = 0.5f;
		sp.contactTime = 1f;
		sp.grabBallBreakForce = 50f;
		// Apart from its own 0.4 by 0.1 trigger on the spikes layer, the spike gets a 0.15 trigger
		// child on BallOnly that only the ball meets.
		GameObject grab = Part(spike.transform, "BallTrigger", 0f, 0f, Layers.BallOnly);
		Circle(grab, 0.15f, true);
		sp.ballTrigger = grab.AddComponent<SpikePrjectileBallTrigger>();
		sp.ballTrigger.spike = sp;
		SpikeGun sg = Part(h.transform, "SpikeGun", 0f, 0f, Layers.Obstacles).AddComponent<SpikeGun>();
		// The angles 220 to 320 centre on 270, which is straight down when measured from +x.
		sg.minAngle = 220f;
		sg.maxAngle = 320f;
		sg.spikes = 5;
		sg.spikePrefab = spike;
		sg.fireRate = 0.1f;
		sg.fireDistance = 0.6f;
		sg.force = 6f;
		// Centred 2.5 below with radius 1.5, the trigger covers from 1 to 4 units under the
		// holders.
		Trigger(h, 0f, -2.5f, 1.5f, sg);
	}

	static GameElement Pickup(PrefabEnum t, string tag, float r = 0.35f, bool register = true)
	{
		GameElement ge = El(t, Layers.Collectables, tag, register);
		// Every pickup is a trigger circle on the collectables layer, so the ball passes through
		// it rather than bouncing off.
		Circle(ge.gameObject, r, true);
		return ge;
	}

	// a trigger pickup that the ball animates and fades (heart, ticket, skin token, coin reward)
	static GameObject Grabbable(GameObject go)
	{
		go.AddComponent<Animator>();
		go.AddComponent<Fader>();
		return go;
	}

	static GameObject FaderChild(GameObject parent, string name)
	{
		GameObject go = Part(parent.transform, name, 0f, 0f, Layers.Collectables);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Fader>();
		return go;
	}

	static Item ItemEl(PrefabEnum t, DoubleTapItem kind, bool register = true)
	{
		GameObject go = Pickup(t, "Item", 0.35f, register).gameObject;
		Item it = go.AddComponent<Item>();
		it.anim = go.AddComponent<Animator>();
		it.doubleTapItem = kind;
		// Looked up by the DoubleTapItem value, which relies on itemDB keeping enum order.
		it.itemData = Assets.itemDB.data[(int)kind];
		it.particles = Part(go.transform, "Particles", 0f, 0f, Layers.Collectables);
		it.playerParticles = Part(go.transform, "PlayerParticles", 0f, 0f, Layers.Collectables);
		Kit.Fill(it);
		// Runs last, after itemData and the particle children are assigned.
		it.UpdateItemProperties();
		return it;
	}

	static void PowerUpEl(PrefabEnum t, PowerUpType type, bool square)
	{
		GameElement ge = El(t, Layers.Collectables, "PowerUp");
		GameObject go = ge.gameObject;
		PowerUp p = go.AddComponent<PowerUp>();
		p.anim = go.AddComponent<Animator>();
		// Square power-ups get a 0.8 box and the others a circle of radius 0.4. colType is set
		// from the same flag, so the two always agree.
		p.col = square ? (Collider2D)Box(go, 0.8f, 0.8f, true) : Circle(go, 0.4f, true);
		p.colType = square ? PowerUp.ColliderType.Square : PowerUp.ColliderType.Circle;
		p.powerUpType = type;
		p.iconFader = FaderChild(go, "Icon").GetComponent<Fader>();
		p.squareFader = FaderChild(go, "Square").GetComponent<Fader>();
		Kit.Fill(p);
		if (t == PrefabEnum.bottomBarPU)
		{
			Rigidbody2D rb = go.AddComponent<Rigidbody2D>(); // RewardLauncher throws these
			rb.gravityScale = 0f;
			rb.drag = 2f;
		}
		if (t == PrefabEnum.randomPowerUp) go.AddComponent<RandomPowerUp>();
	}

	static Checkpoint CheckpointEl(PrefabEnum t, CheckpointType type, RewardLauncher launcher)
	{
		GameObject go = El(t, Layers.Collectables, Tags.Checkpoint).gameObject;
		// The box has the same 9 by 1 size for both checkpoint kinds.
		Box(go, 9f, 1f, true); // across the pattern, as the ball may pass on either side
		Checkpoint cp = go.AddComponent<Checkpoint>();
		cp.type = type;
		cp.pointEffector = go.AddComponent<PointEffector2D>();
		// A negative forceMagnitude makes the PointEffector2D attract the bodies inside its
		// collider.
		cp.pointEffector.forceMagnitude = -20f;
		cp.rewardLauncherPrefab = launcher;
		Kit.Fill(cp);
		return cp;
	}

	static void CreatePickups()
	{
		GameElement coin = Pickup(PrefabEnum.coin, Tags.Coin, 0.25f);
		Kit.Add<CoinSoundController>(coin.gameObject);
		GameElement heart = Pickup(PrefabEnum.heart, Tags.Heart);
		Grabbable(heart.gameObject);
		GameElement ticket = Pickup(PrefabEnum.ticket, Tags.Ticket);
		Grabbable(ticket.gameObject);
		// The skin token and the coin reward reuse the ticket type with register false, so
		// db.ticket stays the real ticket. They are reached through the launcher and
		// reward-spawner lists instead.
		GameObject token = Grabbable(Pickup(PrefabEnum.ticket, Tags.InGameUnlockSkin, 0.35f, false).gameObject);
		token.name = "SkinToken";
		GameObject coinReward = Pickup(PrefabEnum.ticket, Tags.Reward, 0.35f, false).gameObject;
		coinReward.name = "CoinReward";
		Rigidbody2D crb = coinReward.AddComponent<Rigidbody2D>(); // falls slowly
		// A gravity scale of 0.1 and a drag of 1 are what make the coin reward fall slowly.
		crb.gravityScale = 0.1f;
		crb.drag = 1f;

		// on the star generator repooler's layer: that repooler handles nothing else
		GameObject sg = El(PrefabEnum.starGenerator, Layers.StarGeneratorRepooler, "Untagged").gameObject;
		Circle(sg, 0.3f, true);
		StarGenerator gen = sg.AddComponent<StarGenerator>();
		// The generator moves on its own MovingBar with span 1 and speed 1, and hands out the
		// registered coin.
		gen.movement = sg.AddComponent<MovingBar>();
		gen.movement.span = 1f;
		gen.movement.speed = 1f;
		gen.coinPrefab = coin;
		Kit.Fill(gen);

		(PrefabEnum, PowerUpType, bool)[] pus = {
			(PrefabEnum.pu_noGravity, PowerUpType.NoGravity, false), (PrefabEnum.pu_reverseGravity, PowerUpType.ReverseGravity, false),
			(PrefabEnum.pu_bigSize, PowerUpType.BigSize, false), (PrefabEnum.pu_smallSize, PowerUpType.SmallSize, false),
			(PrefabEnum.pu_slowTime, PowerUpType.SlowTime, false), (PrefabEnum.pu_pushForceField, PowerUpType.PushField, false),
			(PrefabEnum.pu_scoreMultiplier, PowerUpType.ScoreMultiplier, false), (PrefabEnum.bottomBarPU, PowerUpType.BottomBar, false),
			(PrefabEnum.randomPowerUp, PowerUpType.ScoreMultiplier, false),
			(PrefabEnum.puSq_slowTime, PowerUpType.SlowTime, true), (PrefabEnum.puSq_bigSize, PowerUpType.BigSize, true),
			(PrefabEnum.puSq_smallSize, PowerUpType.SmallSize, true), (PrefabEnum.puSq_noGravity, PowerUpType.NoGravity, true),
			(PrefabEnum.puSq_pushForceField, PowerUpType.PushField, true), (PrefabEnum.puSq_scoreMultiplier, PowerUpType.ScoreMultiplier, true),
		};
		// Each row is (element type, power-up type, square), and square chooses the collider
		// shape. The loop must run before the launcher, which reads db.bottomBarPU.
		foreach (var (t, type, square) in pus) PowerUpEl(t, type, square);

		// items: the six item_* elements, and one per DoubleTapItem for the item spawner
		(PrefabEnum, DoubleTapItem)[] its = {
			(PrefabEnum.item_slowTime, DoubleTapItem.SlowTime), (PrefabEnum.item_grabWalls, DoubleTapItem.Ghost),
			(PrefabEnum.item_forceField, DoubleTapItem.ForceField), (PrefabEnum.item_coinPicker, DoubleTapItem.CoinPicker),
			(PrefabEnum.item_stopScreen, DoubleTapItem.BarsByCoins), (PrefabEnum.item_reverseGravity, DoubleTapItem.BarsByTime),
		};
		// kinds counts the six listed items plus Teleport, which gives 7. items gets 8 slots, and
		// the last one holds the coin.
		int kinds = its.Length + 1;
		ItemSpawner spawner = Kit.Add<ItemSpawner>(Kit.Prefab("ItemSpawner"));
		// Each spawner instance is destroyed 5 seconds after it appears.
		spawner.gameObject.AddComponent<TimedDestruction>().timeToDestroy = 5f;
		spawner.items = new GameElement[kinds + 1];
		spawner.probs = new float[kinds];
		// Each item goes into the slot of its DoubleTapItem value, e.g. Ghost into 1 and
		// BarsByTime into 5, which leaves slot 6 for Teleport.
		foreach (var (t, kind) in its) spawner.items[(int)kind] = ItemEl(t, kind).GetComponent<GameElement>();
		// Teleport has no element type of its own here. It reuses item_slowTime without
		// registering, so db.item_slowTime keeps the slow-time item.
		spawner.items[(int)DoubleTapItem.Teleport] = ItemEl(PrefabEnum.item_slowTime, DoubleTapItem.Teleport, false).GetComponent<GameElement>();
		spawner.items[kinds] = coin; // what it gives while no item is unlocked (the index its pick returns then)
		// All seven items get an equal weight of 1. The coin slot has no weight.
		for (int i = 0; i < kinds; i++) spawner.probs[i] = 1f;

		// the reward burst of a watched video, and the checkpoints
		RewardLauncher launcher = Kit.Add<RewardLauncher>(Kit.Prefab("RewardLauncher"));
		launcher.shaker = Shaker(launcher.gameObject, 0.8f);
		launcher.prefabs = new GameObject[] { heart.gameObject, ticket.gameObject, coinReward, token };
		// The weights pair up with prefabs by position: the coin reward gets 2 of the total 5, and
		// the heart, ticket and token get 1 each.
		launcher.probs = new float[] { 1f, 1f, 2f, 1f };
		launcher.explosionTime = 1f;
		launcher.explosion = explosion;
		// This was filled by the power-up loop above.
		launcher.bottomBarPUPrefab = db.bottomBarPU;
		launcher.force = 3f;
		launcher.torque = 1f;
		launcher.bBForce = 4f;
		Checkpoint cp = CheckpointEl(PrefabEnum.checkpoint, CheckpointType.Checkkpoint, launcher);
		CheckpointEl(PrefabEnum.rewardCheckpoint, CheckpointType.Reward, launcher);

		// the reward spawner: one pickup per in-game reward type
		GameObject[] byType = { spawner.gameObject, token, heart.gameObject, ticket.gameObject, coinReward, cp.gameObject };
		InGameRewardSpawner rs = Pickup(PrefabEnum.rewardSpawner, "Untagged", 0.3f).gameObject.AddComponent<InGameRewardSpawner>();
		rs.rewards = Assets.inGameRewards;
		rs.prefabs = new GameObject[rs.rewards.Length];
		// Each reward is paired with a prefab by its type, not by its position, so prefabs stays
		// matched to rewards whatever order Assets gives.
		for (int i = 0; i < rs.rewards.Length; i++) rs.prefabs[i] = byType[(int)rs.rewards[i].type];

		GameElement zone = El(PrefabEnum.speedZone, Layers.Collectables, "Untagged");
		Box(zone.gameObject, 2f, 3f, true);
		Kit.Add<SpeedZone>(zone.gameObject);
		foreach (var (t, f) in new[] { (PrefabEnum.blackHole, -20f), (PrefabEnum.repulsor, 20f) })
		{
			GameObject hole = El(t, Layers.Obstacles, "Untagged").gameObject;
			Circle(hole, 1.5f, true);
			// The same effector is used with the sign flipped: the black hole's -20 attracts and
			// the repulsor's 20 pushes away.
			hole.AddComponent<PointEffector2D>().forceMagnitude = f;
		}
	}

	// ---------------------------------------------------------------- guns and projectiles

	static EnemyProjectile Proj(string name, string tag = Tags.Projectile, bool body = true, bool trigger = false)
	{
		GameObject go = Kit.Prefab(name);
		go.layer = Layers.Projectile;
		go.tag = tag;
		Circle(go, 0.15f, trigger);
		// The homing shots and the mace spikes pass body false and get no Rigidbody2D.
		if (body) go.AddComponent<Rigidbody2D>().gravityScale = 0f;
		go.AddComponent<SpriteRenderer>();
		EnemyProjectile p = go.AddComponent<EnemyProjectile>();
		p.damage = 1;
		p.explosionPrefab = explosion;
		p.missedTargetExplosionPrefab = missed;
		return p;
	}

	static CageProjectile CageProj(string name, bool body)
	{
		GameObject go = Kit.Prefab(name);
		go.layer = Layers.Projectile;
		Circle(go, 0.15f);
		go.AddComponent<SpriteRenderer>();
		CageProjectile p = go.AddComponent<CageProjectile>();
		// Without a body, rb is left unassigned; the homing cage shot is built this way.
		if (body)
		{
			p.rb = go.AddComponent<Rigidbody2D>();
			p.rb.gravityScale = 0f;
		}
		p.glass = cageGlass;
		p.glassExplosionPrebaf = glassJuice;
		p.explosionPrebaf = explosion;
		p.cageBalls = 12;
		p.cageRadius = 1.2f;
		return p;
	}

	// the six projectile kinds: plain (electric kick and knock-back), freeze, darkness, de-bounce, gravity, teleport
	static EnemyProjectile[] Shots(string prefix, bool body)
	{
		EnemyProjectile[] s = {
			Proj(prefix + "Projectile", Tags.Projectile, body), Proj(prefix + "FreezeProjectile", Tags.Projectile, body),
			Proj(prefix + "DarknessProjectile", Tags.Projectile, body), Proj(prefix + "DebounceProjectile", Tags.Projectile, body),
			Proj(prefix + "GravityProjectile", Tags.GravityProjectile, body, true), Proj(prefix + "TeleportingProjectile", Tags.TeleportingProjectile, body),
		};
		// Only the first four kinds get extra tuning. The array order matters because CreateGuns
		// pairs these shots by index with its two gun lists.
		s[0].electricity = 3f;
		s[0].explosionForce = 4;
		s[1].freeze = true;
		s[1].freezeTime = 2f;
		s[2].darkness = 2;
		s[3].debounceness = 1;
		return s;
	}

	static T AimGun<T>(GameObject go, EnemyProjectile p, CageProjectile c) where T : Gun
	{
		T g = go.AddComponent<T>();
		// Passing a cage projectile switches the gun to cage mode, and the plain projectile is
		// still set. The cage gun, for example, gets shots[0] together with the cage.
		g.gunMode = c != null ? Gun.GunMode.Cage : Gun.GunMode.EnemyProjectile;
		g.projectilePrefab = p;
		g.cageProjectilePrefab = c;
		g.triggerRadius = 6f;
		g.projectileForce = 5f;
		g.distanceToInstantiate = 0.7f;
		g.numberOfShots = 1;
		g.firingRate = 1.5f;
		g.firePrefab = fire;
		return g;
	}

	static void CreateGuns()
	{
		EnemyProjectile[] shots = Shots("", true);
		plainShot = shots[0];
		CageProjectile cage = CageProj("CageProjectile", true);
		PrefabEnum[] aimed = { PrefabEnum.gun, PrefabEnum.gun_freeze, PrefabEnum.darknessGun, PrefabEnum.deBounceGun, PrefabEnum.gravityGun, PrefabEnum.teleportingGun };
		PrefabEnum[] fixedGuns = { PrefabEnum.staticGun, PrefabEnum.staticFreezGun, PrefabEnum.staticDarknessGun, PrefabEnum.staticDebounceGun, PrefabEnum.staticCageGun, PrefabEnum.staticTeleportingGun };
		// aimed, fixedGuns and shots pair by index. For i = 1 that gives gun_freeze and
		// staticFreezGun, both with the freeze shot.
		for (int i = 0; i < aimed.Length; i++)
		{
			GameObject go = El(aimed[i], Layers.Enemy, Tags.Enemy).gameObject;
			Circle(go, 0.4f);
			AimGun<Gun>(go, shots[i], null);

			// static guns fire along their up axis; a flipped pattern mirrors them
			GameElement ge = El(fixedGuns[i], Layers.Enemy, Tags.Enemy);
			ge.xSymmetry = XSymmetry.Rotate;
			ge.ySymmetry = YSymmetry.Rotate;
			Circle(ge.gameObject, 0.4f);
			StaticGun sg = Kit.Add<StaticGun>(ge.gameObject);
			bool caged = fixedGuns[i] == PrefabEnum.staticCageGun;
			// Only index 4, the static cage gun, gets cage mode.
			sg.mode = caged ? StaticGunMode.CageProjectile : StaticGunMode.EnemyProjectile;
			sg.projectilePrefab = shots[i];
			sg.cageProjPrefab = cage;
			sg.projectileForce = 5f;
			sg.distanceToInstantiate = 0.7f;
			sg.firingRate = 1.2f;
			sg.fireJuicePrefab = fire;
		}
		GameObject cg = El(PrefabEnum.cageGun, Layers.Enemy, Tags.Enemy).gameObject;
		Circle(cg, 0.4f);
		AimGun<CageGun>(cg, shots[0], cage);

		// laser gun: aims a thin ray once the ball enters its circle, then fires a wide beam every firingRate
		GameObject lg = El(PrefabEnum.gun_laser, Layers.Enemy, Tags.Enemy).gameObject;
		Circle(lg, 1f, true);
		LaserGun laser = Kit.Add<LaserGun>(lg);
		// The line renderers are read straight after Kit.Add, so they must already be set on the
		// component it returns. Their objects start hidden.
		laser.lineRendererObject = laser.lineRenderer.gameObject;
		laser.lineRendererObjectR = laser.lineRendererR.gameObject;
		laser.lineRendererObjectL = laser.lineRendererL.gameObject;
		laser.lineRendererObject.SetActive(false);
		laser.lineRendererObjectR.SetActive(false);
		laser.lineRendererObjectL.SetActive(false);
		laser.sparks = Part(lg.transform, "Sparks", 0f, 0f, Default);
		laser.aimPointer = Part(lg.transform, "AimPointer", 0f, 0f, Default);
		laser.laserStart = Part(lg.transform, "LaserStart", 0f, 0f, Default);
		laser.laserEnd = Part(lg.transform, "LaserEnd", 0f, 0f, Default);
		laser.triggerRadius = 5f;
		laser.distanceToInstantiate = 0.6f;
		laser.firingRate = 2f;
		laser.laserTime = 0.6f;
		laser.laserForce = 0.002f;
		// Each layer is one bit, so both masks hold the Player and Obstacles layers and nothing
		// else.
		laser.AimMask = (1 << Layers.Player) | (1 << Layers.Obstacles);
		laser.FireMask = laser.AimMask;

		// tiny-ball gun: a stream of small balls upwards
		GameObject tg = El(PrefabEnum.gun_tinyballs, Layers.Enemy, Tags.Enemy).gameObject;
		Circle(tg, 0.3f, true);
		GameObject tb = Kit.Prefab("TinyBall");
		tb.layer = Layers.TinyBalls;
		Circle(tb, 0.1f);
		tb.AddComponent<SpriteRenderer>();
		TinyBall tiny = tb.AddComponent<TinyBall>();
		tiny.rb = tb.AddComponent<Rigidbody2D>();
		tiny.rb.gravityScale = 0.3f;
		tiny.rb.mass = 0.2f;
		TinyBalls tbs = tg.AddComponent<TinyBalls>();
		tbs.prefab = tiny;
		tbs.fireRate = 0.3f;
		tbs.force = 1.5f;
		tbs.tinyBallLife = 2f;
		tbs.radius = 0.4f;

		// locked sight: the ball crossing the band calls a sight above it and a missile in from the side
		GameObject missile = Kit.Prefab("GuidedMissile");
		GuidedMissile gm = Kit.Add<GuidedMissile>(missile);
		gm.missileExplosion = explosion;
		gm.expRange = 2.5f;
		gm.expForce = 6f;
		GameObject sight = Kit.Prefab("LockedSight");
		LockedSight ls = Kit.Add<LockedSight>(sight);
		// The sight prefab is not made through El, so its type is set by hand and it stays out of
		// db. The band below is the registered lockedSight.
		ls.type = PrefabEnum.lockedSight;
		ls.missilePrefab = gm;
		ls.missileStartPosition = new Vector2(4f, 3f);
		ls.missileTime = 1.2f;
		Marker(sight);
		GameObject band = El(PrefabEnum.lockedSight, Layers.BallOnly, "Untagged").gameObject;
		Box(band, 8f, 2f, true);
		LockedSightTrigger lst = Kit.Add<LockedSightTrigger>(band);
		lst.sightPrefab = ls;
		lst.sightOffset = 1.5f;
		Marker(band);
	}

	// ---------------------------------------------------------------- mills

	// arms through the centre (cross: two), or one arm from the centre out (half); holes leave gaps along them
	static void Arms(GameObject go, float len, bool cross, bool half, bool holes)
	{
		// A cross has two arms at 0 and 90 degrees. A half arm is centred at len / 2, so it spans
		// 0 to len instead of -len/2 to len/2.
		for (int a = 0; a < (cross ? 2 : 1); a++)
		{
			Transform arm = Part(go.transform, "Arm" + a, 0f, 0f, Layers.Obstacles, Tags.Obstacle, a * 90f).transform;
			if (holes)
			{
				// On each side, the inner bar spans 0.1 to 0.3 of len and the outer bar 0.34 to
				// 0.5. For len 5 that is 0.5 to 1.5 and 1.7 to 2.5, which leaves gaps at the
				// centre and from 1.5 to 1.7.
				foreach (float side in new[] { -1f, 1f })
				{
					Solid(arm.gameObject, "Inner", side * len * 0.2f, 0f, len * 0.2f, 0.3f);
					Solid(arm.gameObject, "Outer", side * len * 0.42f, 0f, len * 0.16f, 0.3f);
				}
			}
			else Solid(arm.gameObject, "Bar", half ? len / 2f : 0f, 0f, len, 0.3f);
		}
	}

	static GameObject MillEl(PrefabEnum t, float len, bool cross, bool half = false, bool holes = false, bool moving = false)
	{
		GameObject root = El(t).gameObject, go = root;
		// A moving mill nests the rotating object inside a Mover child, so the slide and the spin
		// sit on different transforms. The arms, the guns and the return value all go to the inner
		// object.
		if (moving)
		{
			GameObject mover = Part(root.transform, "Mover", 0f, 0f, Layers.Obstacles);
			MovingBar mb = mover.AddComponent<MovingBar>();
			mb.span = 1.5f;
			mb.speed = 1f;
			go = Part(mover.transform, "Mill", 0f, 0f, Layers.Obstacles);
		}
		Mill m = holes ? go.AddComponent<MillWithHoles>() : go.AddComponent<Mill>();
		m.speed = 50f;
		// The circles sit at 0.3 and 0.5 of len, e.g. 1.5 and 2.5 for len 5, which are where the
		// gap starts and where the arm ends.
		if (holes) ((MillWithHoles)m).circles = new[] { len * 0.3f, len * 0.5f };
		Arms(go, len, cross, half, holes);
		return go;
	}

	static void MillGun(GameObject mill, float x)
	{
		// A radius-0.3 circle on the enemy layer. Callers place it 0.3 past the arm's end, e.g.
		// 2.8 for an arm reaching 2.5.
		GameObject g = Solid(mill, "Gun", x, 0f, 0.3f, 0f, 0f, Layers.Enemy, Tags.Enemy);
		AimGun<Gun>(g, plainShot, null);
	}

	static void CreateMills()
	{
		MillEl(PrefabEnum.mill_bg, 5f, true);
		MillEl(PrefabEnum.mill_sm, 3f, true);
		MillGun(MillEl(PrefabEnum.mill_bg_hf_1gun, 2.5f, false, true), 2.8f);
		GameObject two = MillEl(PrefabEnum.mill_bg_hf_2gun, 5f, false);
		MillGun(two, -2.8f);
		MillGun(two, 2.8f);
		MillGun(MillEl(PrefabEnum.mill_sm_single_1gun, 1.5f, false, true), 1.8f);
		MillEl(PrefabEnum.millHolesSimple, 5f, true, false, true);
		MillEl(PrefabEnum.millSmallMoving, 3f, true, false, false, true);
		MillEl(PrefabEnum.millBigMoving, 5f, true, false, false, true);

		// the double mill with holes carries a laser: a rotating ray whose beam collider kills
		GameObject dbl = MillEl(PrefabEnum.millHolesDouble, 5f, true, false, true);
		GameObject lz = Part(dbl.transform, "LaserMill", 0f, 0f, Layers.Obstacles);
		LaserMill lm = Kit.Add<LaserMill>(lz);
		// The beam sits 2.7 out, which equals distanceToInstantiate, and lies on the death-zone
		// layer with the matching tag.
		GameObject beam = Part(lz.transform, "Beam", 0f, 2.7f, Layers.DeathZone, Tags.DeathZone);
		lm.colTrans = beam.transform;
		lm.col = Box(beam, 0.8f, 0.1f, true);
		lm.laserPointer = Part(lz.transform, "LaserPointer", 0f, 0f, Default);
		lm.allowDamageTimer = new Timer(1f);
		lm.rotationSpeed = 30f;
		lm.distanceToInstantiate = 2.7f;
		lm.laserRange = 6f;
		lm.laserHitMask = (1 << Layers.Player) | (1 << Layers.Obstacles);
		lm.colors = new[] { Color.red, Color.white, Color.red };
	}

	// ---------------------------------------------------------------- traps

	static void Spear(PrefabEnum t, bool glass)
	{
		GameObject go = El(t).gameObject;
		SpearBlock sb = Kit.Add<SpearBlock>(go);
		GameObject led = Part(go.transform, "Led", 0f, 1.2f, Default);
		led.SetActive(false);
		sb.leds = new[] { led };
		sb.spearSticks = new SpearStick[3];
		for (int i = 0; i < 3; i++)
		{
			// The sticks sit at y -0.7, 0 and 0.7. Plain sticks are triggers in the death zone,
			// and glass sticks are solid boxes on the glass layer.
			GameObject s = Part(go.transform, "Stick" + i, 0f, (i - 1) * 0.7f, glass ? Layers.Glass : Layers.DeathZone, glass ? Tags.Glass : Tags.DeathZone);
			Box(s, 2.5f, 0.2f, !glass);
			s.AddComponent<SpriteRenderer>();
			sb.spearSticks[i] = s.AddComponent<SpearStick>();
		}
		sb.span = 2.5f;
		sb.throwDuration = 0.6f;
		sb.spearThrowRate = 0.2f;
		// The spear trigger lies 2 below the block, is 6 wide and 1 tall, and sits on BallOnly.
		Box(Part(go.transform, "SpearTrigger", 0f, -2f, Layers.BallOnly), 6f, 1f, true).gameObject.AddComponent<SpearTrigger>();
	}

	static void CreateTraps()
	{
		Spear(PrefabEnum.spear_l, false);
		Spear(PrefabEnum.spear_r, false);
		Spear(PrefabEnum.glassSpear, true);

		// gate: doors slide apart once the ball has hit both buttons
		GameObject g = El(PrefabEnum.gate_2).gameObject;
		Gate gate = Kit.Add<Gate>(g);
		// Each door is 2 wide and centred at ±1.1, spanning 0.1 to 2.1 from the centre, so closed
		// doors leave a 0.2 slit; span equals that width.
		gate.doors = new[] { Solid(g, "DoorL", -1.1f, 0f, 2f, 0.3f).transform, Solid(g, "DoorR", 1.1f, 0f, 2f, 0.3f).transform };
		gate.buttons = new GateButton[2];
		// Button 0 goes at x -3 and button 1 at x 3, both 1.5 below the doors.
		for (int i = 0; i < 2; i++)
			gate.buttons[i] = Kit.Add<GateButton>(Solid(g, "Button" + i, i == 0 ? -3f : 3f, -1.5f, 0.8f, 0.3f, 0f, Layers.Obstacles, Tags.GateButton));
		gate.openActionDuration = 1f;
		gate.span = 2f;
		GameObject gap = El(PrefabEnum.gap).gameObject;
		// Two 3.5-wide bars at ±2.75 leave a 2-wide opening between -1 and 1 and reach out to
		// ±4.5.
		Solid(gap, "BarL", -2.75f, 0f, 3.5f, 0.3f);
		Solid(gap, "BarR", 2.75f, 0f, 3.5f, 0.3f);

		// trap platform: the ball entering the trigger drops the platform while the supports shrink
		GameObject ij = El(PrefabEnum.indianaJones, Layers.BallOnly, "Untagged").gameObject;
		Box(ij, 3f, 0.8f, true);
		Shaker(ij, 0.5f);
		IndianaJones trap = ij.AddComponent<IndianaJones>();
		trap.movingBar = Solid(ij, "Platform", 0f, 0f, 3f, 0.3f);
		// The supports are 2 tall and centred at y -1, so they run from the platform's level down
		// to -2.
		trap.supports = new[] { Solid(ij, "SupportL", -1.3f, -1f, 0.2f, 2f), Solid(ij, "SupportR", 1.3f, -1f, 0.2f, 2f) };
		trap.supportJuice = new[] { Part(ij.transform, "GearL", -1.3f, 0f, Default).AddComponent<Mill>(), Part(ij.transform, "GearR", 1.3f, 0f, Default).AddComponent<Mill>() };
		trap.supportJuice[0].speed = trap.supportJuice[1].speed = 90f;
		trap.targetSupportScale = 0.2f;

		// teleporters: the sender moves the ball to the nearest receiver above it
		GameObject ts = El(PrefabEnum.teleporterSender, Layers.BallOnly, Tags.TeleporterS).gameObject;
		Circle(ts, 0.5f, true);
		TeleporterSender sender = Kit.Add<TeleporterSender>(ts);
		sender.activeMask = Part(ts.transform, "ActiveMask", 0f, 0f, Default);
		sender.entranceExplosion = explosion;
		sender.useDelay = true;
		sender.delayTime = 0.5f;
		Marker(ts);
		GameObject tr = El(PrefabEnum.teleporterReceiver, Layers.Obstacles, Tags.TeleporterR).gameObject;
		Circle(tr, 0.3f, true);
		Kit.Add<TelerporterReceiver>(tr).receiverExplosion = explosion;

		// swinging mace: the ball below sets it free; its spikes are enemy projectiles riding its body
		GameObject sm = El(PrefabEnum.swingingMace, Layers.Enemy, Tags.Enemy).gameObject;
		SwingingMace mace = sm.AddComponent<SwingingMace>();
		mace.drawRadius = 3f;
		mace.force = 25f;
		Solid(sm, "Pivot", 0f, 0f, 0.3f, 0.3f);
		// The mace head hangs 2.5 below the pivot as a circle of radius 0.5 on a light,
		// gravity-free body.
		GameObject ball = Solid(sm, "Mace", 0f, -2.5f, 0.5f, 0f, 0f, Layers.Enemy, Tags.Enemy);
		MaceSpikeBall msb = ball.AddComponent<MaceSpikeBall>();
		msb.rb = ball.AddComponent<Rigidbody2D>();
		msb.rb.gravityScale = 0f;
		msb.rb.mass = 0.05f;
		msb.rb.drag = 1f;
		msb.breakableJoint = ball.AddComponent<FixedJoint2D>();
		msb.prefab = Proj("MaceSpike", Tags.Projectile, false);
		msb.prefab.explosionForce = 5;
		msb.numberOfSpikes = 6;
		msb.radius = 0.6f;
		mace.mace = msb;
		// The trigger is 4.5 below the pivot, 2 under the mace head, with radius 1.5.
		Trigger(sm, 0f, -4.5f, 1.5f, mace);
	}

	// ---------------------------------------------------------------- mines and trackers

	static GameObject Armed(PrefabEnum t, out SelfShaker shaker, out GameObject body)
	{
		// The shared root for mines and trackers: a 0.35 enemy circle, a 0.6-second shaker and a
		// Body child, handed back through the out parameters.
		GameObject go = El(t, Layers.Enemy, Tags.Enemy).gameObject;
		Circle(go, 0.35f);
		shaker = Shaker(go, 0.6f);
		body = Part(go.transform, "Body", 0f, 0f, Default);
		body.AddComponent<SpriteRenderer>();
		return go;
	}

	static void CreateMinesAndTrackers()
	{
		PrefabEnum[] mines = { PrefabEnum.proxMine, PrefabEnum.proxFreezMine, PrefabEnum.proxDarknessMine, PrefabEnum.proxDebounceMine, PrefabEnum.proxTeleportingMine, PrefabEnum.proxCageMine };
		for (int i = 0; i < mines.Length; i++)
		{
			GameObject go = Armed(mines[i], out SelfShaker sh, out GameObject body);
			ProximityMine m = go.AddComponent<ProximityMine>();
			m.gameElement = go.GetComponent<GameElement>();
			m.rend = body;
			m.shaker = sh;
			m.explosionTimer = timerJuice;
			m.explosion = explosion;
			m.damageRange = 2.5f;
			m.baseForce = 4f;
			// Each index turns on one effect. i = 1 gets freeze 2, i = 2 darkness 2, i = 3
			// de-bounce 1, i = 4 teleport and i = 5 cage, while i = 0 gets none.
			m.freeze = i == 1 ? 2 : 0;
			m.darkness = i == 2 ? 2 : 0;
			m.deBounce = i == 3 ? 1 : 0;
			m.teleport = i == 4;
			m.cage = i == 5;
			m.cageBalls = 12;
			m.cageRadius = 1.2f;
			m.glass = cageGlass;
			// The ball trigger has radius 2, inside the 2.5 damage range.
			Trigger(go, 0f, 0f, 2f, m);
		}

		// trackers: homing projectiles (no body: they meet the ball and other bodies only)
		EnemyProjectile[] homing = Shots("Homing", false);
		// The homing shots are separate prefabs from the guns' shots. The gravity kind, homing[4],
		// is left out and a homing cage shot takes the last place, so the list lines up with the
		// tracker types.
		PooledObject[] shots = { homing[0], homing[1], homing[2], homing[3], homing[5], CageProj("HomingCageProjectile", false) };
		PrefabEnum[] trackers = { PrefabEnum.trackerProjectile, PrefabEnum.trackerFreeze, PrefabEnum.trackerDarkness, PrefabEnum.trackerDebounce, PrefabEnum.trackerTeleporting, PrefabEnum.trackerCage };
		for (int i = 0; i < trackers.Length; i++)
		{
			// Only these homing prefabs get TrackerProjectile, at speed 3.
			shots[i].gameObject.AddComponent<TrackerProjectile>().speed = 3f;
			GameObject go = Armed(trackers[i], out SelfShaker sh, out GameObject body);
			TrackerProjectileTrigger tt = go.AddComponent<TrackerProjectileTrigger>();
			tt.rend = body;
			tt.shaker = sh;
			tt.explosion = explosion;
			tt.projectile = shots[i];
			tt.triggCol = Trigger(go, 0f, 0f, 2.5f, tt).GetComponent<CircleCollider2D>();
		}
	}

	// ---------------------------------------------------------------- the test boss

	static AudioClip Clip(string name, float seconds)
	{
		// With one channel at 1000 samples per second, seconds × 1000 samples last exactly that
		// long, e.g. 4000 samples for 4 s.
		return AudioClip.Create(name, (int)(seconds * 1000f), 1, 1000, false);
	}

	// clips of a few seconds at 120 bpm (a 2 s measure) and the attacks of its regular clips
	static BossBehaviourSection Section(string name, params BossBehaviourTime[] timeline)
	{
		BossBehaviourSection s = new BossBehaviourSection();
		s.regularClips = new[] { Clip(name + " Regular", 4f) };
		s.breakClips = new[] { Clip(name + " Break", 2f) };
		s.transitionClips = new[] { Clip(name + " Intro", 6f) };
		// The attack times in the shown timelines all fall inside the 4-second regular clip, e.g.
		// 0.5, 1.5 and 2.5 for the test boss's first section.
		s.timeline = timeline;
		return s;
	}

	static BossFakeGun FakeGun(GameObject boss, float x)
	{
		// Each fake gun hangs 0.5 below the boss at the given x and fires the shared plain shot.
		BossFakeGun g = Part(boss.transform, "FakeGun", x, -0.5f, Layers.Enemy, Tags.Enemy).AddComponent<BossFakeGun>();
		g.projectilePrefab = plainShot;
		g.firePrefab = fire;
		g.projectileForce = 5f;
		g.distanceToInstantiate = 0.8f;
		g.projecitleLifeTime = 3f;
		return g;
	}

	public static BossManager BuildBoss()
	{
		BossManager bm = Kit.Obj("BossManager").AddComponent<BossManager>();
		GameObject go = Kit.Obj("TestBoss");
		go.layer = Layers.Enemy;
		go.tag = Tags.Enemy;
		go.transform.position = new Vector3(4.5f, 0f, 0f);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Animator>();
		Circle(go, 1f);
		TestBoss boss = go.AddComponent<TestBoss>();
		boss.src = go.AddComponent<AudioSource>();
		boss.maxHealth = boss.health = 100;
		// At 20 per attack, health goes 100, 80, 60, 40. The third attack therefore brings it
		// below secondSectionHealth (50), and the fifth brings it to 0.
		boss.secondSectionHealth = 50;
		boss.bossDamagePerAttack = 20;
		boss.introSection = Section("Boss");
		boss.firstSection = Section("Boss First", new BossBehaviourTime(0.5f, TestBoss.LEFT_GUN),
			new BossBehaviourTime(1.5f, TestBoss.RIGHT_GUN), new BossBehaviourTime(2.5f, TestBoss.BOTH_GUNS));
		boss.secondSection = Section("Boss Second", new BossBehaviourTime(0.5f, TestBoss.BOTH_GUNS),
			new BossBehaviourTime(1.2f, TestBoss.LEFT_GUN), new BossBehaviourTime(1.9f, TestBoss.RIGHT_GUN), new BossBehaviourTime(2.6f, TestBoss.BOTH_GUNS));
		boss.gun1 = FakeGun(go, -2f);
		boss.gun2 = FakeGun(go, 2f);
		boss.centerDamageShaker = Shaker(Part(go.transform, "Center", 0f, 0f, Layers.Enemy), 0.3f);
		// Centred 1.3 below with radius 0.8, the trigger reaches from 0.5 to 2.1 below the centre,
		// overlapping the lower edge of the radius-1 body.
		boss.damageTrigger = Trigger(go, 0f, -1.3f, 0.8f, boss);
		boss.firstPattern = bossFirstPattern;
		boss.patterns = bossPatterns;
		boss.introTriggerOffset = 0f;
		// The boss is deactivated before BuildBoss returns.
		go.SetActive(false);
		// The test boss is bosses[0] and the wheel boss is bosses[1].
		bm.bosses = new Boss[] { boss, WheelBoss() };
		return bm;
	}

	// ---------------------------------------------------------------- the wheel boss

	// a wheel on the projectiles' layer (the element recycler leaves it alone), floating where it is thrown
	static Wheel WheelPart(GameObject boss, float x, StandardJuice target)
	{
		GameObject go = Part(boss.transform, "Wheel", x, 0f, Layers.Projectile, Tags.Enemy);
		go.AddComponent<SpriteRenderer>();
		Circle(go, 0.6f);
		Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
		rb.gravityScale = 0f;
		rb.drag = 1f;
		rb.angularDrag = 5f;
		Wheel w = go.AddComponent<Wheel>();
		w.rb = rb;
		w.ps = go.AddComponent<ParticleSystem>();
		w.throwExp = explosion;
		w.exp = explosion;
		w.missedExplosion = missed;
		// All three wheels share the one target juice that WheelBoss makes.
		w.predictionTarget = target;
		w.maxVelocity = 8f;
		w.throwForce = 2f;
		w.minThrowMag = 1f;
		w.maxThrowMag = 4f;
		w.throwTorque = 1f;
		w.forceLittle = 4f;
		w.forceBig = 8f;
		w.ballPredictionFactor = 0.3f;
		w.rotationDuration = 0.5f;
		w.rotationEase = Easing.EaseMode.QuadInOut;
		w.kThrowMode = Easing.EaseMode.QuadOut;
		w.kThrowDuration = 0.5f;
		return w;
	}

	static DeathWheel WheelBoss()
	{
		GameObject go = Kit.Obj("DeathWheel");
		go.transform.position = new Vector3(4.5f, 0f, 0f);
		go.AddComponent<SpriteRenderer>();
		DeathWheel boss = go.AddComponent<DeathWheel>();
		boss.src = go.AddComponent<AudioSource>();
		boss.maxHealth = boss.health = 100;
		boss.introSection = Section("Wheel Boss");
		boss.firstSection = Section("Wheel Boss First", new BossBehaviourTime(0.5f, DeathWheel.THROW),
			new BossBehaviourTime(1.5f, DeathWheel.ROTATE_CW), new BossBehaviourTime(2.5f, DeathWheel.KINEMATIC_THROW), new BossBehaviourTime(3.2f, DeathWheel.ROTATE_CCW));
		StandardJuice target = Assets.Juice("WheelTarget");
		// The wheels sit at x -3, 0 and 3 relative to the boss, which stands at the same x of 4.5
		// as the test boss.
		boss.wheels = new[] { WheelPart(go, -3f, target), WheelPart(go, 0f, target), WheelPart(go, 3f, target) };
		boss.firstPattern = bossFirstPattern;
		boss.patterns = bossPatterns;
		go.SetActive(false);
		return boss;
	}
}
