/*
 * Builds every data asset the scenes read as ScriptableObjects made in code and keeps them in
 * static fields. Create fills them in a fixed order and then calls Elements.Create, which reads
 * itemDB when it builds item pickups and inGameRewards when it wires the reward spawner. Each
 * asset kind has a small factory that names the instance, sets its fields and gives it an empty
 * Sprite or a prefab instead of real art. Callers index the item, buff and reward arrays by enum
 * value, so each array's order has to follow its enum.
 */
using UnityEngine;

// Data assets shared by the scenes, made once per Host.Setup (after EngineHost.Reset).
public static class Assets
{
	public static SkinDB skinDB;
	public static ItemDB itemDB;
	public static ColorThemeDB colorThemeDB;
	public static Buff[] buffs;
	public static BuffProb[] buffProbs;
	public static InGameReward[] inGameRewards;
	public static BallSkin ballMystery;
	public static TrailSkin trailMystery;
	public static SparksSkin sparksMystery;

	/// <summary>
	/// Order matters here: CreateItems and CreateRewards must finish before Elements.Create, which
	/// indexes itemDB.data by DoubleTapItem and pairs inGameRewards with prefabs. Calling Create
	/// again assigns new instances to every field.
	/// </summary>
	public static void Create()
	{
		CreateSkins();
		CreateItems();
		CreateThemes();
		CreateBuffs();
		CreateRewards();
		Elements.Create();
	}

	/// <summary>
	/// The name comes from each caller, e.g. "Item Ghost", "Theme Night" or "Reward " plus the enum
	/// name, so each instance can be told apart by name.
	/// </summary>
	static T So<T>(string name) where T : ScriptableObject
	{
		T so = ScriptableObject.CreateInstance<T>();
		so.name = name;
		return so;
	}

	// Skins: the first of each kind unlocked; one of each visible from the start (a reward/buy
	// candidate); the others locked behind a price and a height.
	static void CreateSkins()
	{
		skinDB = So<SkinDB>("SkinDB");
		skinDB.ballSkins = new BallSkin[] {
			Ball("Ball White", 1, 0, 0, true, true, Color.white),
			Ball("Ball Red", 2, 50, 0, true, false, Color.red),
			Ball("Ball Blue", 3, 150, 100, false, false, Color.blue),
			Ball("Ball Gold", 4, 400, 300, false, false, Color.yellow),
		};
		skinDB.trailSkins = new TrailSkin[] {
			Trail("Trail Plain", 101, 0, 0, true, true),
			Trail("Trail Long", 102, 50, 0, true, false),
			Trail("Trail Wide", 103, 200, 150, false, false),
		};
		skinDB.sparksSkin = new SparksSkin[] {
			Sparks("Sparks Plain", 201, 0, 0, true, true),
			Sparks("Sparks Big", 202, 100, 50, false, false),
			Sparks("Sparks Gold", 203, 300, 250, false, false),
		};
		// The mystery skins sit outside skinDB's arrays and use id 0.
		ballMystery = Ball("Ball Mystery", 0, 0, 0, false, false, Color.grey);
		trailMystery = Trail("Trail Mystery", 0, 0, 0, false, false);
		sparksMystery = Sparks("Sparks Mystery", 0, 0, 0, false, false);
	}

	static BallSkin Ball(string name, int id, int price, int minHeight, bool visible, bool unlocked, Color color)
	{
		BallSkin s = So<BallSkin>(name);
		// hasId is derived from the id: any positive id counts, so the mystery skins with id 0
		// come out with hasId false.
		s.skinId = id; s.hasId = id > 0; s.coinPrice = price; s.minHeight = minHeight;
		s.startsVisible = visible; s.startsUnlcoked = unlocked;
		s.mainColor = color; s.spriteRendererColor = color;
		s.sprite = new Sprite();
		return s;
	}

	static TrailSkin Trail(string name, int id, int price, int minHeight, bool visible, bool unlocked)
	{
		TrailSkin s = So<TrailSkin>(name);
		s.skinId = id; s.hasId = id > 0; s.coinPrice = price; s.minHeight = minHeight;
		s.startsVisible = visible; s.startsUnlcoked = unlocked;
		// priceString is the price as text, e.g. "200" for Trail Wide; the TrailRenderer goes on a
		// prefab named after the skin.
		s.priceString = price.ToString();
		s.trail = Kit.Prefab(name).AddComponent<TrailRenderer>();
		return s;
	}

	static SparksSkin Sparks(string name, int id, int price, int minHeight, bool visible, bool unlocked)
	{
		SparksSkin s = So<SparksSkin>(name);
		s.skinId = id; s.hasId = id > 0; s.coinPrice = price; s.minHeight = minHeight;
		s.startsVisible = visible; s.startsUnlcoked = unlocked;
		// Each sparks skin gets its own juice prefab named after it, e.g. "Sparks Big Juice".
		s.sparks1 = Juice(name + " Juice");
		return s;
	}

	// a pooled one-shot effect prefab with a blank renderer
	public static StandardJuice Juice(string name)
	{
		return Kit.Add<StandardJuice>(Kit.Prefab(name));
	}

	// One ItemData per DoubleTapItem, in enum order (ItemDB index = (int)DoubleTapItem).
	// rankValues are read by rank-1 (ranks 1..3, clamped to index 3): coin picker radius, force field
	// recharge seconds, ghost safety-measure seconds, bar counts in explanations.
	static void CreateItems()
	{
		itemDB = So<ItemDB>("ItemDB");
		// Worked example: CoinPicker at rank 2 reads rankValues[1], which is 2f. Teleport has 1f
		// at every rank.
		itemDB.data = new ItemData[] {
			Item(DoubleTapItem.SlowTime, "Slow down time", new Color(0.4f, 0.6f, 1f), 3f, 4f, 5f, 6f),
			Item(DoubleTapItem.Ghost, "Pass through obstacles", new Color(0.8f, 0.8f, 0.8f), 30f, 25f, 20f, 15f),
			Item(DoubleTapItem.ForceField, "A shield that takes one hit", new Color(0.3f, 1f, 0.5f), 20f, 15f, 10f, 8f),
			Item(DoubleTapItem.CoinPicker, "Pull nearby coins", new Color(1f, 0.85f, 0.2f), 1.5f, 2f, 2.5f, 3f),
			Item(DoubleTapItem.BarsByCoins, "Stop the camera for a moment", new Color(1f, 0.5f, 0.2f), 2f, 3f, 4f, 5f),
			Item(DoubleTapItem.BarsByTime, "Shrink the ball", new Color(0.9f, 0.3f, 0.9f), 2f, 3f, 4f, 5f),
			Item(DoubleTapItem.Teleport, "Teleport where you tap", new Color(0.3f, 0.9f, 0.9f), 1f, 1f, 1f, 1f),
		};
	}

	static ItemData Item(DoubleTapItem type, string explanation, Color color, params float[] ranks)
	{
		ItemData d = So<ItemData>("Item " + type);
		d.type = type; d.explanation = explanation; d.mainColor = color; d.secondaryColor = color;
		// Runs only once both colours have been assigned.
		d.SetDarkenedColor();
		d.icon = new Sprite();
		// Every item shares these settings: quantity 1 to 3, probability 5 and a timer.
		d.maxQuantity = 3; d.minQuantity = 1; d.probability = 5f; d.hasTimer = true;
		d.rankValues = ranks;
		return d;
	}

	// Theme ids equal their index. A first checkpoint unlocks theme 1 + themeIndexOffset (4), so 8
	// themes cover the first three unlocks.
	static void CreateThemes()
	{
		string[] names = { "Classic", "Night", "Mint", "Sunset", "Ocean", "Lava", "Forest", "Candy" };
		colorThemeDB = So<ColorThemeDB>("ColorThemeDB");
		colorThemeDB.themes = new ColorTheme[names.Length];
		// Colours shift with the index. For i = 3, v = 0.7, which gives background (0.7, 0.63,
		// 0.65), obstacles (0.3, 0.3, 0.7), borders (0.2, 0.56, 0.3) and an unlock height of 300.
		// At the last index, 7, v is 0.3, so every channel still stays between 0 and 1.
		for (int i = 0; i < names.Length; i++)
		{
			ColorTheme t = So<ColorTheme>("Theme " + names[i]);
			t.id = i; t.ThemeName = names[i]; t.unlockHeight = i * 100;
			float v = 1f - i * 0.1f;
			t.background = new Color(v, v * 0.9f, 1f - v * 0.5f);
			t.obstacle = t.obstacle2 = new Color(1f - v, 0.3f, v);
			t.borders = new Color(0.2f, v * 0.8f, 1f - v);
			t.locked = new Color(1f, 0.6f, 0.2f);
			t.unlocked = new Color(0.3f, 0.9f, 0.4f);
			t.disabled = new Color(0.5f, 0.5f, 0.5f);
			colorThemeDB.themes[i] = t;
		}
		// The default is "Classic", which has id 0 and unlock height 0.
		colorThemeDB.defaultTheme = colorThemeDB.themes[0];
	}

	// buffs[] in BuffType order; buffs[2] is the free-coins buff ("[1]" = the quantity).
	// buffProbs: the five ranked items offered as buffs plus free coins (itemIndex = ItemDB index).
	static void CreateBuffs()
	{
		buffs = new Buff[] {
			Buff(BuffType.RandomItem, "A random item", new Color(0.6f, 0.4f, 1f)),
			Buff(BuffType.BottomBar, "[1] extra bottom bars", new Color(0.4f, 0.8f, 1f)),
			Buff(BuffType.Coin, "[1] free coins", new Color(1f, 0.85f, 0.2f)),
			Buff(BuffType.FreeHeight, "Start [1] m higher", new Color(0.4f, 1f, 0.6f)),
			Buff(BuffType.Ticket, "A ticket", new Color(1f, 0.5f, 0.7f)),
		};
		// Every entry gets prob 0.2, and its itemIndex is the DoubleTapItem value. Ghost gives 1,
		// and the FreeCoins row, which is paired with SlowTime, gives 0.
		buffProbs = new BuffProb[] {
			Prob(BuffProbType.Ghost, DoubleTapItem.Ghost),
			Prob(BuffProbType.ForceField, DoubleTapItem.ForceField),
			Prob(BuffProbType.CoinPicker, DoubleTapItem.CoinPicker),
			Prob(BuffProbType.BarsByCoins, DoubleTapItem.BarsByCoins),
			Prob(BuffProbType.BarsByTime, DoubleTapItem.BarsByTime),
			Prob(BuffProbType.FreeCoins, DoubleTapItem.SlowTime),
		};
	}

	static Buff Buff(BuffType type, string explanation, Color color)
	{
		Buff b = So<Buff>("Buff " + type);
		b.type = type; b.exlpanation = explanation; b.buttonColor = color; b.iconColor = color;
		// The button and icon share one colour, and only darkColor is derived from it.
		b.darkColor = ItemData.GetDarkenedColor(color);
		b.icon = new Sprite();
		return b;
	}

	static BuffProb Prob(BuffProbType type, DoubleTapItem item)
	{
		BuffProb p = new BuffProb();
		p.buff = type; p.prob = 0.2f; p.itemType = item; p.itemIndex = (int)item;
		return p;
	}

	// one InGameReward per InGameRewardsType
	static void CreateRewards()
	{
		// Entry i becomes the reward of type i, so the length of probs sets how many rewards
		// exist. The values add up to 13, and type 4 has the largest share at 4.
		float[] probs = { 1f, 2f, 3f, 2f, 4f, 1f };
		inGameRewards = new InGameReward[probs.Length];
		for (int i = 0; i < probs.Length; i++)
		{
			InGameReward r = So<InGameReward>("Reward " + (InGameRewardsType)i);
			r.type = (InGameRewardsType)i; r.probability = probs[i]; r.sprite = new Sprite();
			inGameRewards[i] = r;
		}
	}
}
