using System;
using UnityEngine;

/// <summary>
/// Saved unlock state of the skins, each array index-aligned with its SkinDB catalogue.
/// </summary>
[Serializable]
public class UnlockableData
{
	public UnlockableSkinPlayerData[] unlockableBallSkins;
	public UnlockableSkinPlayerData[] unlockableTrailSkins;
	public UnlockableSkinPlayerData[] unlockableSparksSkins;
	public int lastSkinSetVisibleHighScore;
}
