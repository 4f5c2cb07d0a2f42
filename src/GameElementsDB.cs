/*
 * Stores, as an editor-created asset, references to the GameElement entries that code can look up
 * by PrefabEnum, grouped under Inspector headers. Callers holding an enum value pass it to
 * GetObjectFromEnum, which resolves it to the matching slot with a plain switch. Each new element
 * therefore needs both a field here and a case below. A value without a case, or a slot left
 * unassigned in the asset, resolves to null, so callers must handle a missing element.
 */
using UnityEngine;

/// <summary>
/// The menu path lets instances be created from the Assets create menu, and each asset created this
/// way keeps its own slot assignments.
/// </summary>
[CreateAssetMenu(menuName = "TAL/Game Elements DB")]
public class GameElementsDB : ScriptableObject {

    /// <summary>
    /// Header attributes only group fields in the Inspector and have no effect at runtime.
    /// </summary>
    [Header("References")]

    public PatternManager patternManager;

    /// <summary>
    /// Each obstacle slot has an enum case of the same name, as does every GameElement field in
    /// this class.
    /// </summary>
    [Header("Obstacles")]
    public GameElement bar_st_h;
    public GameElement bar_long;
    public GameElement bar_dy_h;
    public GameElement bouncer_circle;
    public GameElement bouncer_triangle;
    public GameElement rotator_gap;
    public GameElement diamond_sm;
    public GameElement holders;
    public GameElement ballOnlyBarSm;
    public GameElement ballOnlyBarBg;

    /// <summary>
    /// rewardSpawner and starGenerator resolve through the same lookup as coin, heart and ticket,
    /// with no special handling.
    /// </summary>
    [Header("Rewards")]
    public GameElement rewardSpawner;
    public GameElement coin;
    public GameElement heart;
    public GameElement ticket;
    public GameElement starGenerator;



    /// <summary>
    /// gate_2, gap and indianaJones are looked up by enum case like any obstacle, and the header
    /// only sorts them in the Inspector.
    /// </summary>
    [Header("Gates")]
    public GameElement gate_2;
    public GameElement gap;
    public GameElement indianaJones;


    [Header("Glass")]
    public GameElement glass_bg_h;

    public GameElement glass_sm_h;


    /// <summary>
    /// The static variants are separate slots from their non-static counterparts, so filling
    /// gun_freeze does not provide staticFreezGun, and each is returned from its own case.
    /// </summary>
    [Header("Guns")]
    public GameElement gun;

    public GameElement gun_freeze;

    public GameElement gun_laser;

    public GameElement gun_tinyballs;

    public GameElement staticGun;

    public GameElement cageGun;

    public GameElement darknessGun;

    public GameElement gravityGun;

    public GameElement teleportingGun;

    public GameElement lockedSight;

    public GameElement deBounceGun;

    public GameElement staticCageGun;
    public GameElement staticDarknessGun;

    public GameElement staticFreezGun;

    public GameElement staticTeleportingGun;

    public GameElement staticDebounceGun;

    [Header("Mills")]
    public GameElement mill_bg;
    public GameElement mill_bg_hf_1gun;
    public GameElement mill_bg_hf_2gun;
    public GameElement mill_sm;
    public GameElement mill_sm_single_1gun;
    public GameElement millHolesSimple;
    public GameElement millHolesDouble;
    public GameElement millSmallMoving;
    public GameElement millBigMoving;

    [Header("Spears")]
    public GameElement spear_l;
    public GameElement spear_r;
    public GameElement glassSpear;

    /// <summary>
    /// Items and power-ups are separate groups with separate enum values, so item_slowTime,
    /// pu_slowTime and puSq_slowTime are three distinct slots.
    /// </summary>
    [Header("Items")]
    public  GameElement item_slowTime;
    public  GameElement item_stopScreen;
    public  GameElement item_coinPicker;
    public  GameElement item_forceField;
    public  GameElement item_grabWalls;
    public  GameElement item_reverseGravity;

    /// <summary>
    /// Leaving a puSq_ slot empty yields null for that case even when its pu_ sibling is assigned,
    /// because no case falls back to another field.
    /// </summary>
    [Header("Power Ups")]
    public GameElement bottomBarPU;
    public GameElement randomPowerUp;

    public GameElement pu_noGravity;

    public GameElement pu_reverseGravity;

    public GameElement pu_bigSize;

    public GameElement pu_smallSize;

    public GameElement pu_slowTime;

    public GameElement pu_pushForceField;

    public GameElement pu_scoreMultiplier;

    public GameElement puSq_slowTime;
    public GameElement puSq_bigSize;
    public GameElement puSq_smallSize;
    public GameElement puSq_noGravity;
    public GameElement puSq_pushForceField;
    public GameElement puSq_scoreMultiplier;

    [Header("Specials")]
    public GameElement checkpoint;
    public GameElement rewardCheckpoint;

    /// <summary>
    /// speedZone sits under this header, yet its case is among the one-line cases near the end, so
    /// header placement and case order are independent.
    /// </summary>
    [Header("Black Holes")]
    public GameElement blackHole;
    public GameElement repulsor;
    public GameElement teleporterSender;
    public GameElement teleporterReceiver;
    public GameElement speedZone;

    [Header("Hinges")]
    public GameElement swingingMace;

    /// <summary>
    /// The mine and tracker groups each pair a plain variant, proxMine and trackerProjectile, with
    /// variants named after the gun types above, and all six in each group have their own cases.
    /// </summary>
    [Header("Proximity Mines")]
    public GameElement proxCageMine;
    public GameElement proxDarknessMine;
    public GameElement proxDebounceMine;
    public GameElement proxFreezMine;
    public GameElement proxMine;
    public GameElement proxTeleportingMine;

    [Header("Tracker Projectiles")]
    public GameElement trackerCage;
    public GameElement trackerDarkness;
    public GameElement trackerDebounce;
    public GameElement trackerProjectile;
    public GameElement trackerFreeze;
    public GameElement trackerTeleporting;

    /// <summary>
    /// Resolves a PrefabEnum to this asset's slot by direct field lookup. Nothing is instantiated,
    /// so callers receive the reference held by the asset. For example, PrefabEnum.coin returns the
    /// coin field, or null if that slot was left empty in the Inspector.
    /// </summary>
    public GameElement GetObjectFromEnum(PrefabEnum prefabEnum)
    {
        // Case order follows neither the field order nor the headers, and since a switch matches
        // by value, that order has no effect on the result.
        switch (prefabEnum)
        {
            case PrefabEnum.bar_st_h:
                return bar_st_h;
            case PrefabEnum.bar_long:
                return bar_long;
            case PrefabEnum.bar_dy_h:
                return bar_dy_h;
            case PrefabEnum.rotator_gap:
                return rotator_gap;
            case PrefabEnum.bouncer_circle:
                return bouncer_circle;
            case PrefabEnum.bouncer_triangle:
                return bouncer_triangle;
            case PrefabEnum.coin:
                return coin;
            case PrefabEnum.heart:
                return heart;
            case PrefabEnum.ticket:
                return ticket;
            case PrefabEnum.diamond_sm:
                return diamond_sm;
            case PrefabEnum.gate_2:
                return gate_2;
            case PrefabEnum.gap:
                return gap;
            case PrefabEnum.indianaJones:
                return indianaJones;
            case PrefabEnum.glass_bg_h:
                return glass_bg_h;
            case PrefabEnum.glass_sm_h:
                return glass_sm_h;
            case PrefabEnum.gun:
                return gun;
            case PrefabEnum.gun_freeze:
                return gun_freeze;
            case PrefabEnum.gun_laser:
                return gun_laser;
            case PrefabEnum.gun_tinyballs:
                return gun_tinyballs;
            case PrefabEnum.staticGun:
                return staticGun;
            case PrefabEnum.cageGun:
                return cageGun;
            case PrefabEnum.holders:
                return holders;
            case PrefabEnum.mill_bg:
                return mill_bg;
            case PrefabEnum.mill_bg_hf_1gun:
                return mill_bg_hf_1gun;
            case PrefabEnum.mill_bg_hf_2gun:
                return mill_bg_hf_2gun;
            case PrefabEnum.mill_sm:
                return mill_sm;
            case PrefabEnum.mill_sm_single_1gun:
                return mill_sm_single_1gun;
            case PrefabEnum.millHolesSimple:
                return millHolesSimple;
            case PrefabEnum.millHolesDouble:
                return millHolesDouble;
            case PrefabEnum.millSmallMoving:
                return millSmallMoving;
            case PrefabEnum.millBigMoving:
                return millBigMoving;
            case PrefabEnum.spear_l:
                return spear_l;
            case PrefabEnum.spear_r:
                return spear_r;
            case PrefabEnum.glassSpear:
                return glassSpear;
            case PrefabEnum.item_slowTime:
                return item_slowTime;
            case PrefabEnum.item_stopScreen:
                return item_stopScreen;
            case PrefabEnum.item_coinPicker:
                return item_coinPicker;
            case PrefabEnum.item_forceField:
                return item_forceField;
            case PrefabEnum.item_grabWalls:
                return item_grabWalls;
            case PrefabEnum.item_reverseGravity:
                return item_reverseGravity;
            case PrefabEnum.pu_noGravity:
                return pu_noGravity;
            case PrefabEnum.pu_reverseGravity:
                return pu_reverseGravity;
            case PrefabEnum.pu_bigSize:
                return pu_bigSize;
            case PrefabEnum.pu_smallSize:
                return pu_smallSize;
            case PrefabEnum.randomPowerUp:
                return randomPowerUp;
            case PrefabEnum.checkpoint:
                return checkpoint;
            case PrefabEnum.rewardCheckpoint:
                return rewardCheckpoint;
            case PrefabEnum.blackHole:
                return blackHole;
            case PrefabEnum.swingingMace:
                return swingingMace;
            case PrefabEnum.darknessGun:
                return darknessGun;
            case PrefabEnum.gravityGun:
                return gravityGun;
            case PrefabEnum.repulsor:
                return repulsor;
            case PrefabEnum.starGenerator:
                return starGenerator;
            case PrefabEnum.teleporterSender:
                return teleporterSender;
            case PrefabEnum.teleporterReceiver:
                return teleporterReceiver;
            case PrefabEnum.teleportingGun:
                return teleportingGun;
            case PrefabEnum.rewardSpawner:
                return rewardSpawner;
            // From here each case sits on one line, with the same name-for-name return as the
            // cases above.
            case PrefabEnum.bottomBarPU:return bottomBarPU;
            case PrefabEnum.lockedSight: return lockedSight;
            case PrefabEnum.deBounceGun: return deBounceGun;
            case PrefabEnum.staticCageGun: return staticCageGun;
            case PrefabEnum.staticDarknessGun: return staticDarknessGun;
            case PrefabEnum.staticFreezGun: return staticFreezGun;
            case PrefabEnum.staticTeleportingGun: return staticTeleportingGun;
            case PrefabEnum.staticDebounceGun: return staticDebounceGun;
            case PrefabEnum.speedZone: return speedZone;
            case PrefabEnum.proxCageMine: return proxCageMine;
            case PrefabEnum.proxDarknessMine: return proxDarknessMine;
            case PrefabEnum.proxDebounceMine: return proxDebounceMine;
            case PrefabEnum.proxFreezMine: return proxFreezMine;
            case PrefabEnum.proxMine: return proxMine;
            case PrefabEnum.proxTeleportingMine: return proxTeleportingMine;
            case PrefabEnum.trackerCage: return trackerCage;
            case PrefabEnum.trackerDarkness: return trackerDarkness;
            case PrefabEnum.trackerDebounce: return trackerDebounce;
            case PrefabEnum.trackerProjectile: return trackerProjectile;
            case PrefabEnum.trackerFreeze: return trackerFreeze;
            case PrefabEnum.trackerTeleporting: return trackerTeleporting;
            case PrefabEnum.ballOnlyBarSm : return ballOnlyBarSm;
            case PrefabEnum.ballOnlyBarBg: return ballOnlyBarBg;
            case PrefabEnum.pu_slowTime: return pu_slowTime;
            case PrefabEnum.pu_scoreMultiplier: return pu_scoreMultiplier;
            case PrefabEnum.pu_pushForceField: return pu_pushForceField;
            case PrefabEnum.puSq_slowTime: return puSq_slowTime;
            case PrefabEnum.puSq_bigSize: return puSq_bigSize;
            case PrefabEnum.puSq_smallSize: return puSq_smallSize;
            case PrefabEnum.puSq_noGravity: return puSq_noGravity;
            case PrefabEnum.puSq_pushForceField: return puSq_pushForceField;
            case PrefabEnum.puSq_scoreMultiplier: return puSq_scoreMultiplier;
            // Any enum value without a case ends here and yields null rather than throwing, so a
            // missing case shows up only as a null element at the call site.
            default:
                return null;
        }
    }

}
