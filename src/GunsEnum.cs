/*
 * Sixteen gun kinds, numbered 0 to 15 in declared order; inserting or reordering entries shifts
 * the integer value of every later one.
 */
using UnityEngine;

    public enum GunsEnum {
        gun,
        gun_freeze,
        gun_laser,
        gun_tinyballs,
        staticGun,
        cageGun,
        darknessGun,
        gravityGun,
        teleportingGun,
        lockedSight,
        deBounceGun,
        staticCageGun,
        staticDarknessGun,
        staticFreezGun,
        staticTeleportingGun,
        staticDebounceGun
    }
