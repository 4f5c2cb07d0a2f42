/*
 * Ties a buff kind to an Inspector-limited 0–1 probability, an item index and an item kind.
 */
using UnityEngine;

[System.Serializable]
public struct BuffProb {
     public BuffProbType buff;
    [Range(0,1)]
    public float prob;
    public int itemIndex;
    public DoubleTapItem itemType;
}
