/*
 * Keeps one theme manager alive across scene loads, picks the current theme by id from
 * ColorThemeDB, and notifies subscribers when ChangeColor switches themes.
 */
using UnityEngine;

public class ColorThemeManager : MonoBehaviour
{
    public static ColorThemeManager instance;

    /// <summary>
    /// When set, the inspector value of currentThemeId is used instead of the player's saved one.
    /// </summary>
    public bool overrideSavedThemeId;

    public int currentThemeId;
    public ColorTheme currentTheme;

    public ColorThemeDB themes;

    public int themeIndexOffset = 4;

    public delegate void colorChange();
    public event colorChange OnColorChange;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            if (!overrideSavedThemeId)
            {
                currentThemeId = FlowSingleton.instance.playerData.colorThemId;
            }
            SetTheme(currentThemeId);
        }
        else if (instance != this)
        {
            // A later copy destroys itself, so the first instance keeps its theme and its
            // subscribers.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Raises no event, so the theme chosen in Awake reaches elements only when they read it in
    /// their own Start.
    /// </summary>
    void SetTheme(int id)
    {
        currentThemeId = id;
        currentTheme = themes.GetColorTheme(currentThemeId);

    }

    public void ChangeColor(int id)
    {
        SetTheme(id);
        OnColorChange?.Invoke();
    }
}
