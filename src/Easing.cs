/*
 * Easing curves. The Penner-style functions take (elapsed time, start value, change, duration) and
 * settle at start + change once the time passes the duration; Lerp takes a normalized time and eases
 * between a start and an end value.
 */
using UnityEngine;

public static class Easing
{
    /// <summary>
    /// Wheel and TwoNumberLerper store a mode as its number, so new modes go at the end only. After
    /// Linear come the families in groups of In, Out, InOut.
    /// </summary>
    public enum EaseMode
    {
        Linear,
        QuadIn, QuadOut, QuadInOut,
        CubicIn, CubicOut, CubicInOut,
        QuartIn, QuartOut, QuartInOut,
        QuintIn, QuintOut, QuintInOut,
        SineIn, SineOut, SineInOut,
        ExpoIn, ExpoOut, ExpoInOut,
        CircIn, CircOut, CircInOut
    }

    public static float Linear(float t, float b, float c, float d)
    {
        return b + c * Ease(EaseMode.Linear, Progress(t, d));
    }

    public static float QuintEaseIn(float t, float b, float c, float d)
    {
        return b + c * Ease(EaseMode.QuintIn, Progress(t, d));
    }

    public static float ExpoEaseIn(float t, float b, float c, float d)
    {
        return b + c * Ease(EaseMode.ExpoIn, Progress(t, d));
    }

    public static float ExpoEaseInOut(float t, float b, float c, float d)
    {
        return b + c * Ease(EaseMode.ExpoInOut, Progress(t, d));
    }

    public static float Lerp(EaseMode mode, float from, float to, float t01)
    {
        return from + (to - from) * Ease(mode, t01);
    }

    public static Vector3 Lerp(EaseMode mode, Vector3 from, Vector3 to, float t01)
    {
        return from + (to - from) * Ease(mode, t01);
    }

    public static Quaternion Lerp(EaseMode mode, Quaternion from, Quaternion to, float t01)
    {
        return Quaternion.Slerp(from, to, Ease(mode, t01));
    }

    static float Progress(float t, float d)
    {
        return d > 0f ? t / d : 1f;
    }

    /// <summary>
    /// Eased fraction for a time fraction clamped to [0, 1]; Out and InOut are built from the
    /// family's In curve, so every mode gives exactly 0 at 0 and 1 at 1.
    /// </summary>
    static float Ease(EaseMode mode, float x)
    {
        x = Mathf.Clamp(x, 0f, 1f);
        if (mode == EaseMode.Linear)
            return x;

        int family = ((int)mode - 1) / 3;
        switch (((int)mode - 1) % 3)
        {
            case 0:
                return In(family, x);
            case 1:
                return 1f - In(family, 1f - x);
            default:
                return x < 0.5f ? In(family, 2f * x) / 2f : 1f - In(family, 2f - 2f * x) / 2f;
        }
    }

    static float In(int family, float x)
    {
        switch (family)
        {
            case 0:
                return x * x;
            case 1:
                return x * x * x;
            case 2:
                return x * x * x * x;
            case 3:
                return x * x * x * x * x;
            case 4:
                return 1f - Mathf.Cos(x * Mathf.PI / 2f);
            case 5:
                return x == 0f ? 0f : (float)System.Math.Pow(2.0, 10.0 * (x - 1f));
            default:
                return 1f - (float)System.Math.Sqrt(1f - x * x);
        }
    }
}
