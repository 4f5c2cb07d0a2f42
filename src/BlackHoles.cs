/*
 * Five zone kinds, numbered 0 to 4 in declared order.
 */
using UnityEngine;
using UnityEngine.UI;

public enum BlackHoles {
    blackHole,
    repulsor,
    teleporterSender,
    teleporterReceiver,
    speedZone
}
