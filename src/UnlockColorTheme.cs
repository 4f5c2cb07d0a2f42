/*
 * Shows an unlock panel for a colour theme, reached through a static instance that Awake sets.
 * UnlockTheme only stores the id and a flag; the next Update opens the panel with that theme's
 * name and fades every fader in. TryNewTheme applies the stored id through ColorThemeManager, and
 * FadeOut fades the faders out.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockColorTheme : MonoBehaviour {

    public static UnlockColorTheme instance;
    public GameObject unlockedThemePanel;
    public Text unlockedColorThemeName;
    ColorThemeManager themesManager;
    public Fader[] faders;
    int id;
    bool unlocking = false;

    void Awake() {
        instance = this;
    }

    void Start () {
        themesManager = ColorThemeManager.instance;
	}
	
	void Update () {
		if(unlocking) {
            unlocking = false;
            CallPanel();
        }
	}

    public void UnlockTheme(int id) {
        this.id = id;
        unlocking = true;
    }

    void CallPanel () {
        // An id past the end of the theme list is ignored, and the panel stays closed.
        if (id >= themesManager.themes.themes.Length) {
            return;
        }
        unlockedThemePanel.SetActive(true);
        unlockedColorThemeName.text = themesManager.themes.themes[id].ThemeName;
        for (int i = 0; i < faders.Length;i++) {
            faders[i].Fade(Fader.FadeStatus.FadeIn);
        }
    }

    public bool IsNewThemeAvailable(int id) {
        if (id >= themesManager.themes.themes.Length) {
            return false;
        }
        return true;
    }

    public void TryNewTheme() {
        themesManager.ChangeColor(id);
    }

    public void FadeOut() {
        for (int i = 0; i < faders.Length; i++) {
            faders[i].Fade(Fader.FadeStatus.FadeOut);
        }
    }
}
