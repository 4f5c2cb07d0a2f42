using System;
using UnityEngine;

/// <summary>
/// The player's data kept across runs.
/// </summary>
[Serializable]
public class PlayerGameData
{
	// fresh data sends the first launch straight into a game
	public bool firstTime = true;
	public int localHighScore;
	public int maxStage;
	public int starCoin;
	public int colorThemId;
	public bool ratedGame;
	// dates written with the round-trip format, read back with Convert.ToDateTime
	public string lastVideoAd;
	public string lastSkinChangeVideoAd;
	public string lastExtraLifeVideoAd;
	public SkinIds selectedSkins;
}
