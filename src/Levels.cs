/*
 * Scene names as string constants. The values are the exact scene names, spaces included, and
 * often differ from the constant names: GamePlay holds "Level 03" and TestLevel3 holds "Level 05".
 */
using UnityEngine;

public class Levels
{

    public const string SplashScreen = "SplashScreen";
    public const string StartMenu = "_StartMenu";
    public const string LoadMenu = "Load Menu";
	public const string GamePlay = "Level 03";
    public const string TestLevel1 = "Level 01";
    public const string TestLevel2 = "Level 02";
    public const string TestLevel3 = "Level 05";
    public const string Store = "Store";
    public const string TryYourLuck = "TryYourLuck";
    public const string Tutorial = "Tutorial";
    public const string LoadOut = "Load Out";
    public const string ChangeSkin = "Change Skin";
    public const string BuffSelection = "Buff Selection";


}
