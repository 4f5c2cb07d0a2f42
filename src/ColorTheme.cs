/*
 * Stores one color palette as an asset that can be created from the editor's asset menu. Each
 * field is one themed color, and GetColor maps a ThemeElement value to the field of the same name
 * so components can look colors up by enum.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TAL/Color Theme")]
public class ColorTheme : ScriptableObject
{
    /// <summary>
    /// Lookup key for ColorThemeDB.GetColorTheme; if two themes share an id, the one earlier in
    /// that list wins.
    /// </summary>
    public int id;
    public string ThemeName;
    public int unlockHeight;

    /// <summary>
    /// Every color defaults to white, so a field left unset in the asset shows white rather than
    /// the magenta fallback below.
    /// </summary>
    public Color background = Color.white;
    /// <summary>
    /// Fields ending in 1 and 2 are independent entries; nothing here links them, so each has to be
    /// set in the asset.
    /// </summary>
    public Color obstacle = Color.white;
    public Color obstacle2 = Color.white;
    public Color coin = Color.white;
    public Color uI1 = Color.white;
    public Color uI2 = Color.white;
    public Color uI3 = Color.white;
    public Color uIText1 = Color.white;
    public Color uIText2 = Color.white;
    public Color bottomBars = Color.white;
    public Color borders = Color.white;
    public Color checkpoint1 = Color.white;
    public Color checkpoint2 = Color.white;
    public Color video1 = Color.white;
    public Color video2 = Color.white;
    public Color heart = Color.white;
    public Color darkness1 = Color.white;
    public Color darkness2 = Color.white;
    public Color freeze1 = Color.white;
    public Color freeze2 = Color.white;
    public Color cage1 = Color.white;
    public Color cage2 = Color.white;
    public Color debounce1 = Color.white;
    public Color debounce2 = Color.white;
    public Color teleport1 = Color.white;
    public Color teleport2 = Color.white;
    public Color projectile1 = Color.white;
    public Color projectile2 = Color.white;
    public Color gravityProjectile = Color.white;
    public Color glass = Color.white;
    public Color buttonIcon1 = Color.white;
    public Color bottomBarPU = Color.white;
    public Color speedZone1 = Color.white;
    public Color speedZone2 = Color.white;
    public Color repulsor1 = Color.white;
    public Color repulsor2 = Color.white;
    public Color blackHole1 = Color.white;
    public Color blackHole2 = Color.white;
    public Color teleportSend1 = Color.white;
    public Color teleportSend2 = Color.white;
    public Color teleportRec1 = Color.white;
    public Color teleportRec2 = Color.white;
    public Color uIButton1 = Color.white;
    public Color uIButton2 = Color.white;
    public Color uIButton3 = Color.white;
    public Color uIButton4 = Color.white;
    public Color gift1 = Color.white;
    public Color gift2 = Color.white;
    public Color locked = Color.white;
    public Color unlocked = Color.white;
    public Color disabled = Color.white;

    /// <summary>
    /// Adding a color takes a field, a ThemeElement member and a case here, all under one name.
    /// </summary>
    public Color GetColor(ThemeElement element)
    {
        switch (element)
        {
            case ThemeElement.background:
                return background;
            case ThemeElement.obstacle:
                return obstacle;
            case ThemeElement.obstacle2:
                return obstacle2;
            case ThemeElement.coin:
                return coin;
            case ThemeElement.uI1:
                return uI1;
            case ThemeElement.uI2:
                return uI2;
            case ThemeElement.uI3:
                return uI3;
            case ThemeElement.uIText1:
                return uIText1;
            case ThemeElement.uIText2:
                return uIText2;
            case ThemeElement.bottomBars:
                return bottomBars;
            case ThemeElement.borders:
                return borders;
            case ThemeElement.checkpoint1:
                return checkpoint1;
            case ThemeElement.checkpoint2:
                return checkpoint2;
            case ThemeElement.video1:
                return video1;
            case ThemeElement.video2:
                return video2;
            case ThemeElement.heart:
                return heart;
            case ThemeElement.darkness1:
                return darkness1;
            case ThemeElement.darkness2:
                return darkness2;
            case ThemeElement.freeze1:
                return freeze1;
            case ThemeElement.freeze2:
                return freeze2;
            case ThemeElement.cage1:
                return cage1;
            case ThemeElement.cage2:
                return cage2;
            case ThemeElement.teleport1:
                return teleport1;
            case ThemeElement.teleport2:
                return teleport2;
            case ThemeElement.projectile1:
                return projectile1;
            case ThemeElement.projectile2:
                return projectile2;
            case ThemeElement.gravityProjectile:
                return gravityProjectile;
            case ThemeElement.glass:
                return glass;
            case ThemeElement.buttonIcon1:
                return buttonIcon1;
            case ThemeElement.bottomBarPU:
                return bottomBarPU;
            case ThemeElement.speedZone1:
                return speedZone1;
            case ThemeElement.speedZone2:
                return speedZone2;
            case ThemeElement.repulsor1:
                return repulsor1;
            case ThemeElement.repulsor2:
                return repulsor2;
            case ThemeElement.blackHole1:
                return blackHole1;
            case ThemeElement.blackHole2:
                return blackHole2;
            case ThemeElement.teleportSend1:
                return teleportSend1;
            case ThemeElement.teleportSend2:
                return teleportSend2;
            case ThemeElement.teleportRec1:
                return teleportRec1;
            case ThemeElement.teleportRec2:
                return teleportRec2;
            case ThemeElement.uIButton1:
                return uIButton1;
            case ThemeElement.uIButton2:
                return uIButton2;
            case ThemeElement.uIButton3:
                return uIButton3;
            case ThemeElement.uIButton4:
                return uIButton4;
            case ThemeElement.gift1:
                return gift1;
            case ThemeElement.gift2:
                return gift2;
            case ThemeElement.locked:
                return locked;
            case ThemeElement.unlocked:
                return unlocked;
            case ThemeElement.disabled:
                return disabled;
            default:
                // A ThemeElement value with no case here, such as one added to the enum but not
                // mapped, yields magenta.
                return Color.magenta;
        }
    }
}
