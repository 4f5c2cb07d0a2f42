/*
 * The area around the ball that pulls coins in, through the PointEffector2D on the same object.
 * ItemsAndPowerUpsController switches it on and sizes col from the coin picker's rank; nothing here
 * resets that radius (BallPointEffector.Start would put its own coinPickerRadius back).
 */
using UnityEngine;

public class CoinPicker : MonoBehaviour
{
    public CircleCollider2D col;
}
