/*
 * Names of sorting layers kept as constants, so renderer code can refer to them without literal
 * strings. Each value must match a sorting layer in the project exactly, spelling included, as
 * with SceneTransistionFader.
 */
using UnityEngine;

public class SortingLayers
{
	public const string Borders = "Borders";
	public const string FocusElements = "FocusElements";
    public const string SceneTransistionFader = "SceneTransistionFader";
    public const string UI = "UI";
    public const string Ball = "Ball";
    public const string FrontJuice = "FrontJuice";
    public const string BottomBar = "BottomBar";
	public const string EnemiesAndProjectiles = "EnemiesAndProjectiles";
    public const string Items = "Items";
	public const string Obstacles = "Obstacles";
	public const string Coins = "Coins";
	public const string BackJuice = "BackJuice";
	public const string Cables = "Cables";
	public const string BackGround = "BackGround";
      

}
