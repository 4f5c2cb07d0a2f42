/*
 * Tag names as string constants, so code can compare a GameObject's tag without repeating literal
 * strings. Each value must match a tag defined in the project exactly, because tag comparison is
 * by exact string.
 */
using UnityEngine;

public class Tags
{
   

    public const string BackGround = "BackGround";
    public const string Player = "Player";
    public const string Coin = "Coin";
    public const string Obstacle = "Obstacle";
	public const string Holder = "Holder";
	public const string GateButton = "GateButton";
	public const string Glass = "Glass";
    public const string BottomBar = "BottomBar";
    public const string DeathZone = "DeathZone";
	public const string UI_Prompt = "UI_Prompt";
    public const string Enemy = "Enemy";
    /// <summary>
    /// The constant name differs from its value: code using Tags.Projectile checks for the tag
    /// EnemyProjectile, so renaming either one alone breaks the match.
    /// </summary>
    public const string Projectile = "EnemyProjectile";
	public const string Pattern = "Pattern";
    public const string PositionEditor = "PositionEditor";

	public const string Skill = "Skill";
    public const string Item = "Item";


    public const string PowerUp = "PowerUp";
    public const string Checkpoint = "Checkpoint";
    public const string Wall = "Wall";
    public const string TopWall = "TopWall";

    public const string Heart = "Heart";
    /// <summary>
    /// InGameReward, InGameUnlockSkin and Reward are three distinct tags, and a GameObject carries
    /// only one tag, so an object matches just one of them.
    /// </summary>
    public const string InGameReward = "InGameReward";
    public const string InGameUnlockSkin = "InGameUnlockSkin";
    public const string Ticket = "Ticket";
    public const string ScoreLineGlass = "ScoreLineGlass";
    public const string Reward = "Reward";
    
    public const string GravityProjectile = "GravityProjectile";
    public const string TeleportingProjectile = "TeleportingProjectile";
    public const string TeleporterR = "TeleporterR";
    public const string TeleporterS = "TeleporterS";

    public const string BossIntroTrigger = "BossIntroTrigger";

    public const string StopCamera = "StopCamera";
}
