/*
 * Paints one target component, a sprite, UI image, text, camera background, trail or particle
 * system, with a color from the active theme or from the reference ball skin. Start subscribes to
 * the theme manager's change event and paints once, and OnDestroy removes that subscription.
 * OnEnable repaints skin-dependent elements so they show the current skin each time they are
 * enabled. Only the reference matching elementType needs to be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorElement : MonoBehaviour
{
    /// <summary>
    /// When true, colors come from the reference skin and the theme, brightness and alpha settings
    /// below are not used.
    /// </summary>
    public bool skinDependent;
    public ColorElementType elementType;
    /// <summary>
    /// Selects which color of the current theme ApplyColor reads.
    /// </summary>
    public ThemeElement themeElement;

    [Header("Brightness")]
    public bool overrideBrightness;
    [Range(0, 1f)]
    public float brightness;

    [Header("Alpha")]
    public bool overrideAlpha;
    [Range(0f, 1f)]
    public float alpha;

    [Header("Particle System")]
    public ParticleColorMode particleSystemColorMode;
    /// <summary>
    /// Upper end of the two-color particle range in Double mode; skin coloring ignores it and uses
    /// the skin's secondary color.
    /// </summary>
    public ThemeElement secondaryColor;

    [Header("Trail")]
    public TrailColorMode trailColorMode;

    [Header("References")]
    public SpriteRenderer spriteRend;
    public Image image;
    public Text text;
    public Camera camera;
    public ParticleSystem pSystem;
    public TrailRenderer trail;

    public void Start()
    {
        // ColorThemeManager.instance must exist by this Start; the matching removal in OnDestroy
        // keeps the event from calling a destroyed element.
        ColorThemeManager.instance.OnColorChange += ApplyColorOrSkinColor;

        ApplyColorOrSkinColor();
    }

    private void ApplyColorOrSkinColor()
    {
        if (skinDependent)
        {
            ApplySkinColor();
        }
        else
        {
            ApplyColor();
        }
    }

    public void OnEnable()
    {

        // Theme colors are left to the change event and to Start; only skin colors are refreshed
        // here.
        if (skinDependent)
        {
            ApplySkinColor();
        }

    }

    private void OnDestroy()
    {
        ColorThemeManager.instance.OnColorChange -= ApplyColorOrSkinColor;
    }

    private void ApplyColor()
    {
        Color newColor = ColorThemeManager.instance.currentTheme.GetColor(themeElement);

        // Scales only RGB, so (1, 0.5, 0.2) at brightness 0.5 becomes (0.5, 0.25, 0.1) with alpha
        // untouched.
        if (overrideBrightness)
        {
            newColor.r = newColor.r * brightness;
            newColor.g = newColor.g * brightness;
            newColor.b = newColor.b * brightness;
        }

        if (overrideAlpha)
        {
            newColor.a = alpha;
        }

        switch (elementType)
        {
            case ColorElementType.Sprite:
                if (spriteRend == null)
                {
                    // Logs the object's name to locate the element that lacks a renderer.
                    Debug.LogError("missing spriteRend " + gameObject.name);
                }
                spriteRend.color = newColor;
                break;
            case ColorElementType.Image:
                image.color = newColor;
                break;
            case ColorElementType.Text:
                text.color = newColor;
                break;
            case ColorElementType.CameraBG:
                camera.backgroundColor = newColor;
                break;
            case ColorElementType.Trail:
                Gradient gradient = trail.colorGradient;
                // Keeps the color constant along the trail; opacity stays full up to 80% of its
                // length, then fades to zero at the end.
                gradient.SetKeys(
                    new GradientColorKey[] { new GradientColorKey(newColor, 0.0f), new GradientColorKey(newColor, 1.0f) },
                    new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(1.0f, 0.8f), new GradientAlphaKey(0.0f, 1.0f) }
                );
                trail.colorGradient = gradient;
                break;
            case ColorElementType.ParticleSystem:
                var main = pSystem.main;
                switch (particleSystemColorMode)
                {
                    case ParticleColorMode.Solid:
                        main.startColor = newColor;
                        break;
                    case ParticleColorMode.Double:
                        var startColor = main.startColor;
                        startColor.colorMin = newColor;
                        startColor.colorMax = ColorThemeManager.instance.currentTheme.GetColor(secondaryColor);
                        // Copies the primary color's alpha onto the secondary one so both ends of
                        // the random range share one opacity.
                        startColor.colorMax = new Color(startColor.colorMax.r, startColor.colorMax.g, startColor.colorMax.b, startColor.colorMin.a);
                        startColor.mode = ParticleSystemGradientMode.TwoColors;
                        main.startColor = startColor;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    private void ApplySkinColor()
    {
        var refSkin = SkinRenderer.instance.referenceBallSkin;
        // With no reference skin set, the element keeps its current color.
        if(refSkin == null){
            return;
        }
        Color newColor = refSkin.mainColor;
        // Only sprites and particle systems react to skin colors; other element types are left as
        // they are.
        switch (elementType)
        {
            case ColorElementType.Sprite:
                spriteRend.color = newColor;
                break;
            case ColorElementType.ParticleSystem:
                var main = pSystem.main;
                switch (particleSystemColorMode)
                {
                    case ParticleColorMode.Solid:
                        main.startColor = newColor;
                        break;
                    case ParticleColorMode.Double:
                        var startColor = main.startColor;
                        startColor.colorMin = newColor;
                        // Reads the secondary color from the same reference skin as the primary.
                        startColor.colorMax = SkinRenderer.instance.referenceBallSkin.secondaryColor;
                        startColor.colorMax = new Color(startColor.colorMax.r, startColor.colorMax.g, startColor.colorMax.b, startColor.colorMin.a);
                        startColor.mode = ParticleSystemGradientMode.TwoColors;
                        main.startColor = startColor;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

}
