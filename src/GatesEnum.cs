/*
 * Three gate kinds, numbered 0 to 2 in declared order.
 */
using UnityEngine;


public enum GatesEnum {
    gate_2,
    gap,
    indianaJones
}
