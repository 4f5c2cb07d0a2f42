/*
 * A pooled level element that records its prefab type and its X and Y symmetry.
 */
using UnityEngine;

public class GameElement : PooledObject
{
    [Header("Game Element")]
    public PrefabEnum type;    //Element type
    public XSymmetry xSymmetry;    //Symmetry on X-axis
    public YSymmetry ySymmetry;    //Symmetry on Y-axis
    
}
