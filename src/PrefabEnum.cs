/// <summary>
/// Master list of placeable level prefabs, covering obstacles, guns, mills, spears, glass, rewards,
/// power-ups, specials, mines and trackers. The smaller category enums reuse its names.
/// </summary>
public enum PrefabEnum
{
    /// <summary>
    /// Members are numbered implicitly from 0 in order, so inserting one shifts every later value,
    /// and any stored numbers or Unity-serialized fields of this type would then point at different
    /// prefabs. Names match the category enums but numbers do not: bouncer_circle is 4 here and 3
    /// in ObstaclesEnum, so matching must go by name.
    /// </summary>
    bar_st_h
	, bar_long
    , bar_dy_h
    , rotator_gap 
    , bouncer_circle 
    , bouncer_triangle 
    , coin
    , heart
    , ticket
    , diamond_sm 
    , gate_2
    , gap 
    , indianaJones 
    , glass_bg_h 
    , glass_sm_h 
    , gun 
    , gun_freeze
    , gun_laser 
    , gun_tinyballs 
    , staticGun 
    , cageGun 
    , holders 
    , mill_bg 
    , mill_bg_hf_1gun 
    , mill_bg_hf_2gun 
    , mill_sm 
    , mill_sm_single_1gun 
    , millHolesSimple
    , millHolesDouble 
    , millSmallMoving 
    , millBigMoving 
    , spear_l 
    , spear_r 
    , glassSpear
    , item_slowTime 
    , item_stopScreen 
    , item_coinPicker 
    , item_forceField 
    , item_grabWalls 
    , item_reverseGravity 
    , pu_noGravity 
    , pu_reverseGravity 
    , pu_bigSize 
    , pu_smallSize 
    , randomPowerUp
    , checkpoint , rewardCheckpoint
    , blackHole
    , swingingMace
    , starGenerator 
    , darknessGun 
    , gravityGun
    , teleportingGun
    , repulsor
    , teleporterSender 
    , teleporterReceiver 
    , rewardSpawner 
    , bottomBarPU
    , lockedSight
    , speedZone
    , deBounceGun
    , proxCageMine
    , proxDarknessMine
    , proxDebounceMine
    , proxFreezMine 
    , proxMine 
    , proxTeleportingMine
    , trackerCage
    , trackerDarkness
    , trackerDebounce 
    , trackerProjectile 
    , trackerTeleporting 
    , staticCageGun 
    , staticDarknessGun 
    , staticFreezGun
    , staticTeleportingGun 
    , staticDebounceGun 
    , ballOnlyBarSm 
    , ballOnlyBarBg
    , trackerFreeze
    , pu_slowTime 
    , pu_pushForceField 
    , pu_scoreMultiplier 
    , puSq_slowTime 
    , puSq_bigSize 
    , puSq_smallSize 
    , puSq_noGravity 
    , puSq_pushForceField 
    , puSq_scoreMultiplier 
}
