/*
 * Physics layer indices as integer constants, for comparing with a GameObject's layer or building
 * masks such as 1 << Layers.Player. Each number must equal the index the project's layer settings
 * give that layer, since changing a value here doesn't move the layer.
 */
using UnityEngine;

internal class Layers
{
    public const int Player = 16;
    public const int Collectables = 13;
    public const int Obstacles = 12;
    public const int Glass = 9;
    public const int ScreenWalls = 14;
    public const int Patterns = 19;
    public const int PatternDisplay = 20;
    public const int Projectile = 18;
    public const int Enemy = 17;
    public const int TinyBalls = 21;
    public const int BottomBars = 11;
    public const int BallOnly = 15;
    public const int PlayerItems = 22;
    public const int DeathZone = 23;
    public const int GhostBall = 24;
    public const int PlayerOnlyObstacles = 25;
    public const int Spikes = 26;
    public const int TopWall = 27;
    public const int RePooler = 28;
    public const int StarGeneratorRepooler = 29;
    
}
