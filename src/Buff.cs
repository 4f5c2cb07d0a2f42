/*
 * Asset describing one buff: its type, icon, button and icon colours, explanation text and a
 * selection weight from 0 to 10.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TAL/Buff")]
public class Buff : ScriptableObject 
{
  public BuffType type;
  public Sprite icon;
  public Color buttonColor;
	public bool overrideButtonColor;
  public Color iconColor;
  public string exlpanation;
	[Range(0, 10)]
  public float probability = 5f;
  public Color darkColor = Color.white;
}
