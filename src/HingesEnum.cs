/*
 * A single hinge kind, swingingMace, with the value 0.
 */
using UnityEngine;


public enum HingesEnum {
    swingingMace
}
