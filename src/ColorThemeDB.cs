/*
 * Finds a theme by id with a linear scan, returning the first match, or defaultTheme when none
 * matches or the list is empty.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TAL/Color Theme Data Base")]
public class ColorThemeDB : ScriptableObject
{
    public ColorTheme defaultTheme;
    public ColorTheme[] themes;

    public ColorTheme GetColorTheme(int themeId)
    {
        int len = themes.Length;
        for (int i = 0; i < len; i++)
        {
            if (themes[i].id == themeId)
            {
                return themes[i];
            }
        }
        return defaultTheme;
    }
}
