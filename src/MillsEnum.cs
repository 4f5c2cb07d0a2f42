/*
 * Nine mill kinds, numbered 0 to 8 in declared order.
 */
using UnityEngine;


public enum MillsEnum {
    mill_bg,
    mill_bg_hf_1gun,
    mill_bg_hf_2gun,
    mill_sm,
    mill_sm_single_1gun,
    millHolesSimple,
    millHolesDouble,
    millSmallMoving,
    millBigMoving
}
