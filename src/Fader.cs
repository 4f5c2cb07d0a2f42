/*
 * Fades the alpha of its object's SpriteRenderer, Image or Text to 1 (FadeIn) or 0 (FadeOut) over
 * duration seconds, after an optional delay. It runs on real time, so fades also finish while the
 * game is paused; a new Fade replaces one still running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
    public enum FadeStatus { FadeIn, FadeOut }

    public float duration = 1f;

    SpriteRenderer spriteRend;
    Image image;
    Text text;
    Coroutine fading;

    void Awake()
    {
        spriteRend = GetComponent<SpriteRenderer>();
        image = GetComponent<Image>();
        text = GetComponent<Text>();
    }

    public void Fade(FadeStatus status, float delay = 0f)
    {
        if (fading != null)
        {
            StopCoroutine(fading);
        }
        fading = StartCoroutine(FadeAlpha(status == FadeStatus.FadeIn ? 1f : 0f, delay));
    }

    IEnumerator FadeAlpha(float target, float delay)
    {
        float start = Time.unscaledTime + delay;
        while (Time.unscaledTime < start)
        {
            yield return null;
        }

        float from = GetAlpha();
        while (Time.unscaledTime < start + duration)
        {
            SetAlpha(from + (target - from) * (Time.unscaledTime - start) / duration);
            yield return null;
        }
        SetAlpha(target);
        fading = null;
    }

    float GetAlpha()
    {
        if (spriteRend)
            return spriteRend.color.a;
        if (image)
            return image.color.a;
        if (text)
            return text.color.a;
        return 0f;
    }

    void SetAlpha(float alpha)
    {
        if (spriteRend)
            spriteRend.color = WithAlpha(spriteRend.color, alpha);
        if (image)
            image.color = WithAlpha(image.color, alpha);
        if (text)
            text.color = WithAlpha(text.color, alpha);
    }

    static Color WithAlpha(Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }
}
