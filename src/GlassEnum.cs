/*
 * Two glass kinds, numbered 0 and 1 in declared order.
 */
using UnityEngine;


public enum GlassEnum {
    glass_bg_h,
    glass_sm_h
}
