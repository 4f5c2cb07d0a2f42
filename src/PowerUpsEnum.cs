/// <summary>
/// Power-up prefab names, covering the pu_, puSq_ and item_ variants plus randomPowerUp.
/// </summary>
public enum PowerUpsEnum
{
    /// <summary>
    /// Every name here also appears in PrefabEnum at a different number; for example, randomPowerUp
    /// is 0 here.
    /// </summary>
    randomPowerUp
    , pu_noGravity
    , pu_reverseGravity
    , pu_smallSize
    , pu_bigSize
    , item_slowTime
    , item_stopScreen
    , item_coinPicker
    , item_forceField 
    , item_grabWalls
    , item_reverseGravity
    , bottomBarPU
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
