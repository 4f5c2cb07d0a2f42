/*
 * Paints one skin-shop button from an UnlockableSkin. The visible and unlocked flags choose one of
 * three looks: owned with a check mark, purchasable with its coin price, or hidden with its
 * minimum height. Each look is colored from the current theme, with a darker shade for the lower
 * layer, and a new-skin badge shows while the player has not seen the skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinButton : MonoBehaviour
{
    public GameObject visibleButtonInfo;
    public GameObject notVisibleDisplay;
    public Text priceText;
    public Text minHeightText;
    public Image mainButton;
    public Image darkButton;
    public float largeWidth;
    public float shortWidth;
    public GameObject checkedSign;
    public GameObject newNotification;
    public ParticleSystem buyParticles;
    public AudioSource buySrc;

    public void SetButtonProperties(UnlockableSkin displayableSkin)
    {
        //Previously Unlocked
        if (displayableSkin.visible && displayableSkin.unlocked)
        {
            visibleButtonInfo.SetActive(false);
            checkedSign.SetActive(true);
            minHeightText.gameObject.SetActive(false);
            Color color = ColorThemeManager.instance.currentTheme.GetColor(ThemeElement.unlocked);

            mainButton.color = color;
            darkButton.color = DarkColor(color);

        }
        //Newly Unlocked
        else if (displayableSkin.visible && !displayableSkin.unlocked)
        {
            visibleButtonInfo.SetActive(true);
            checkedSign.SetActive(false);
            minHeightText.gameObject.SetActive(false);
            priceText.text = displayableSkin.coinPrice.ToString();
            Color color = ColorThemeManager.instance.currentTheme.GetColor(ThemeElement.locked);

            mainButton.color = color;
            darkButton.color = DarkColor(color);
        }
        //Not Visible
        else if (!displayableSkin.visible && !displayableSkin.unlocked)
        {
            visibleButtonInfo.SetActive(false);
            checkedSign.SetActive(false);
            minHeightText.gameObject.SetActive(true);
            Color color = ColorThemeManager.instance.currentTheme.GetColor(ThemeElement.disabled);

            mainButton.color = color;
            darkButton.color = DarkColor(color);
            minHeightText.text = displayableSkin.minHeight.ToString() + " m";
        }

        // The badge is set in every case. A skin that is unlocked but not visible matches none of
        // the branches above and keeps its previous look.
        newNotification.SetActive(!displayableSkin.seenByPlayer);
    }


    /// <summary>
    /// Scales red, green and blue by .85 and leaves alpha as is; for example, (1, .5, .2) becomes
    /// (.85, .425, .17). Color is a struct, so the caller's value is not changed.
    /// </summary>
    Color DarkColor(Color color)
    {
        float multi = .85f;
        color.r *= multi;
        color.g *= multi;
        color.b *= multi; ;
        return color;
    }

}
