using UnityEngine;

/// <summary>
/// A skin as shown in the skin screen. A class: the skin screen shares references to its entries.
/// </summary>
public class UnlockableSkin
{
	public int skinId;
	public SkinType type;
	public bool visible;
	public bool unlocked;
	public int coinPrice;
	public int diamondPrice;
	public int minHeight;
	public bool seenByPlayer;
	public int index;
	public BallSkin referencedBallSkin;
	public TrailSkin referencedTrailSkin;
	public SparksSkin referencedSparksSkin;
}
