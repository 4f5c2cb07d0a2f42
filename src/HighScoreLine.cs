/*
 * Exposes a name text, a score text and a sprite renderer for one score line.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreLine : MonoBehaviour
{
    public Text playerNameText;
    public Text score;
    public SpriteRenderer rend;
}
