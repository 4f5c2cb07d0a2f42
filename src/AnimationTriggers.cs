/*
 * Animator trigger parameter names, each of which must match its Animator parameter exactly,
 * including spaces as in "Fade Out".
 */
using UnityEngine;

public class AnimationTriggers
{
	public const string Grabbed = "Grabbed";
	public const string GrabbedSquare = "GrabbedSquare";
	public const string Pressed = "Pressed";
	public const string Reached = "Reached";
    public const string FadeOut = "Fade Out";
    public const string FadeIn = "Fade In";
    public const string FadeInGamePlay = "Fade In GamePlay";

}
