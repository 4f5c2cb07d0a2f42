/*
 * Turns each row of a text table into a pattern prefab whose children are element positions, and
 * collects those rows into a pattern DB. Checkpoint, reward, video and boss patterns are built the
 * same way, and one pooled pattern prefab gets a trigger on the patterns layer. CreatePatterns
 * does all the building and must run before Wire, which copies its results and the shared db into
 * a PatternManager and links that db back to the manager.
 */
using System;
using System.Globalization;
using UnityEngine;

// The pattern DB, the special patterns and the pooled pattern prefab, from a small table.
public static partial class Elements
{
	static Pattern patternPrefab, bossFirstPattern;
	static Pattern[] checkpointPatterns, rewardPatterns, videoPatterns, bossPatterns;

	// "height difficulty symmetry | element x y [rotation]; ..."  x is the world x (0..9, the pattern's centre
	// at 4.5), y is local to the pattern's centre; symmetry: X and/or Y flips allowed, "-" none.
	// A star generator is written starGenerator:<StarPatternType>.
	static readonly string[] table = {
		"6 0 XY | coin 2 -1; coin 4.5 -1; coin 7 -1; bar_st_h 4.5 1.5",
		"9 0 XY | starGenerator:Circle 4.5 0.5; bar_long 4.5 -3.5",
		"8 1 XY | bar_dy_h 4.5 -1; starGenerator:FilledSquare 4.5 2; coin 4.5 -3",
		"8 2 XY | pu_noGravity 2 0; pu_reverseGravity 7 0; pu_bigSize 4.5 2; pu_smallSize 4.5 -2",
		"8 2 XY | pu_slowTime 2 0; pu_pushForceField 7 0; pu_scoreMultiplier 4.5 2; randomPowerUp 4.5 -2",
		"8 3 XY | puSq_slowTime 2 -2; puSq_bigSize 4.5 -2; puSq_smallSize 7 -2; puSq_noGravity 2 2; puSq_pushForceField 4.5 2; puSq_scoreMultiplier 7 2",
		"8 3 XY | item_slowTime 2 -2; item_stopScreen 7 -2; item_coinPicker 4.5 0; item_forceField 2 2; item_grabWalls 7 2; item_reverseGravity 4.5 3",
		"8 4 XY | bottomBarPU 3 0; bottomBarPU 6 0; rewardSpawner 4.5 2; coin 4.5 -2; heart 2 -3; ticket 7 -3",
		"8 4 XY | gun 2 0; gun_freeze 7 2; coin 4.5 -2",
		"8 5 XY | darknessGun 2 0; deBounceGun 7 2; coin 4.5 0",
		"8 6 XY | gravityGun 2 0; teleportingGun 7 2; coin 4.5 -1",
		"8 7 XY | cageGun 4.5 2; coin 3 -1; coin 6 -1",
		"8 5 XY | staticGun 0.8 -2 -90; staticFreezGun 8.2 0 90; staticDarknessGun 0.8 2 -90",
		"8 6 XY | staticDebounceGun 0.8 -2 -90; staticTeleportingGun 8.2 0 90; staticCageGun 0.8 2 -90",
		"8 8 XY | gun_laser 4.5 2; coin 2 -2; coin 7 -2",
		"8 4 XY | gun_tinyballs 4.5 -3; coin 2 1; coin 7 1",
		"8 6 XY | lockedSight 4.5 -2; coin 4.5 1",
		"10 3 XY | mill_bg 4.5 0; coin 1 3; coin 8 -3",
		"8 2 XY | mill_sm 2.5 0; mill_sm 6.5 0",
		"10 7 XY | mill_bg_hf_1gun 4.5 0; coin 1 -3",
		"10 9 XY | mill_bg_hf_2gun 4.5 -1; mill_sm_single_1gun 2 3.5",
		"10 5 XY | millHolesSimple 4.5 0; coin 4.5 0",
		"10 12 XY | millHolesDouble 4.5 0",
		"10 4 XY | millSmallMoving 3 2; millBigMoving 6 -2",
		"8 5 XY | proxMine 2 0; proxFreezMine 7 1; proxDarknessMine 4.5 3",
		"8 7 XY | proxDebounceMine 2 0; proxTeleportingMine 7 1; proxCageMine 4.5 3",
		"8 6 XY | trackerProjectile 2 0; trackerFreeze 7 2; trackerDarkness 4.5 3",
		"8 8 XY | trackerDebounce 2 0; trackerTeleporting 7 2; trackerCage 4.5 3",
		"9 6 X | spear_l 3 -1; spear_r 6 1.5; glassSpear 3 3.5",
		"8 3 XY | glass_bg_h 4.5 0; glass_sm_h 2 2.5; glass_sm_h 7 -2.5",
		"8 4 X | gate_2 4.5 1; gap 4.5 -2.5",
		"8 5 X | indianaJones 4.5 -1; coin 4.5 0",
		"12 5 X | teleporterSender 2 -4; teleporterReceiver 7 4; coin 7 5",
		"10 7 X | swingingMace 6 3; coin 4.5 -2",
		"8 2 XY | speedZone 4.5 0; coin 4.5 3",
		"8 5 XY | blackHole 2.5 0; repulsor 6.5 1",
		"8 4 XY | holders 4.5 2; bouncer_circle 2 -2; bouncer_triangle 7 -2",
		"8 1 XY | rotator_gap 4.5 0; diamond_sm 2 3; diamond_sm 7 -3",
		"8 1 XY | ballOnlyBarSm 2 0; ballOnlyBarBg 6 2; coin 2 1",
	};

	static Pattern Build(int id, string spec)
	{
		// The part before '|' is the header (height, difficulty, symmetry letters) and the part
		// after it is the element list; a spec without '|' throws when halves[1] is read.
		string[] halves = spec.Split('|');
		string[] head = halves[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject go = Kit.Prefab("pat_" + id);
		// The prefab sits at x 4.5, the table's centre, so the positions below are stored relative
		// to it.
		go.transform.position = new Vector3(4.5f, 0f, 0f);
		Pattern p = go.AddComponent<Pattern>();
		p.id = id;
		p.patternHeight = F(head[0]);
		p.difficulty = int.Parse(head[1]);
		// The cap is always 20 above the row's difficulty, e.g. 5 gives 25.
		p.maxDifficulty = p.difficulty + 20;
		// Any X or Y in the third word allows that flip; '-' allows neither.
		p.XSymmetry = head[2].Contains('X');
		p.YSymmetry = head[2].Contains('Y');
		foreach (string item in halves[1].Split(';'))
		{
			string[] f = item.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string[] n = f[0].Split(':');
			GameObject pos = Kit.Obj(n[0] + "_POS", go.transform);
			// World x becomes local by subtracting the centre, so 'coin 2 -1' lands at local
			// (-2.5, -1); y is taken as already local.
			pos.transform.localPosition = new Vector3(F(f[1]) - 4.5f, F(f[2]), 0f);
			// An optional fourth number is a z rotation in degrees, as in 'staticGun 0.8 -2 -90'.
			if (f.Length > 3) pos.transform.localRotation = Quaternion.Euler(0f, 0f, F(f[3]));
			Position position;
			// A name with ':' is a star generator; the text after ':' must exactly match a
			// StarPatternType member, or Enum.Parse throws.
			if (n.Length > 1)
			{
				StarGeneratorPosition s = pos.AddComponent<StarGeneratorPosition>();
				s.patternType = Enum.Parse<StarPatternType>(n[1]);
				s.size = s.width = s.height = 3;
				s.circleRadius = 1.3f;
				s.starsInCircle = 8;
				position = s;
			}
			else position = pos.AddComponent<Position>();
			// The name before any ':' must exactly match a PrefabEnum member, e.g. 'starGenerator'
			// for 'starGenerator:Circle'.
			position.prefab = Enum.Parse<PrefabEnum>(n[0]);
			position.gameElementsDb = db;
		}
		return p;
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void CreatePatterns()
	{
		patternDB = ScriptableObject.CreateInstance<TALPatternDB>();
		patternDB.name = "TALPatternDB";
		patternDB.patterns = new Pattern[table.Length];
		// Each row's id is its table index, the same numbers that Wire's customPatternIds refer
		// to.
		for (int i = 0; i < table.Length; i++) patternDB.patterns[i] = Build(i, table[i]);
		patternDB.patternCount = table.Length;

		// Special patterns take ids from 100 up, clear of the table's ids; their checkpoint and
		// video flags are set here, after Build.
		checkpointPatterns = new[] { Build(100, "10 0 - | checkpoint 4.5 0; coin 3 -3; coin 6 -3") };
		checkpointPatterns[0].checkpoint = true;
		rewardPatterns = new[] { Build(101, "8 0 X | rewardSpawner 4.5 0; coin 3 -2; coin 6 -2; coin 4.5 -3") };
		videoPatterns = new[] { Build(102, "10 0 - | rewardCheckpoint 4.5 0; coin 4.5 -3") };
		videoPatterns[0].rewardVideo = true;
		bossFirstPattern = Build(103, "10 0 - | coin 4.5 -3; coin 4.5 0; coin 4.5 3");
		bossPatterns = new[] {
			Build(104, "8 0 XY | coin 2 0; coin 7 0; bar_st_h 4.5 -2"),
			Build(105, "8 0 XY | pu_bigSize 4.5 0; coin 2 2; coin 7 2"),
			Build(106, "8 0 XY | bottomBarPU 4.5 0; bar_dy_h 4.5 2"),
		};

		// the pooled pattern: its own trigger (at its top, met by the camera's bottom trigger) on the patterns layer
		GameObject go = Kit.Prefab("Pattern");
		go.layer = Layers.Patterns;
		Box(go, 9f, 0.5f, true);
		patternPrefab = go.AddComponent<Pattern>();
	}

	public static void Wire(PatternManager pm)
	{
		// The link goes both ways: db learns the manager, and the manager gets db.
		db.patternManager = pm;
		pm.db = db;
		pm.patternDB = patternDB;
		pm.patternPrefab = patternPrefab;
		pm.checkpointPatterns = checkpointPatterns;
		pm.rewardPatterns = rewardPatterns;
		pm.checkpointVideoPatterns = videoPatterns;
		// These are table indices, so 8 is the gun row, 12 the static guns and 32 the teleporters;
		// reordering the table changes which patterns they name.
		pm.customPatternIds = new[] { 0, 8, 12, 17, 24, 26, 29, 32 };
	}
}
