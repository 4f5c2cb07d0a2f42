/*
 * Asset describing one item type: icon, colours, explanation, quantity range, selection weight and
 * per-rank values, with helpers that scale a colour's RGB by a dim factor.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "TAL/Item")]
public class ItemData : ScriptableObject 
{
	public static float dim = 0.8f;
	public DoubleTapItem type;
	public Sprite icon;
	public Color mainColor;
	public Color darkenedColor;
	public Color secondaryColor;

	public string explanation;

	public int maxQuantity;
	public int minQuantity = 1;

	[Range(0, 10)]
	public float probability = 5f;

	public bool hasTimer;
	public float[] rankValues = new float[3];

	public void SetDarkenedColor()
	{
		darkenedColor = new Color (mainColor.r * dim, mainColor.g * dim, mainColor.b * dim);
	}

	public static Color GetDarkenedColor(Color mainColor, float dim = 0.92f)
	{
		// Alpha becomes 1: for example, (1, 0.5, 0) with 0.92 gives (0.92, 0.46, 0).
		return new Color (mainColor.r * dim, mainColor.g * dim, mainColor.b * dim);
	}
}
