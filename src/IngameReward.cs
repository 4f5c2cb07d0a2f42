/*
 * Asset made from the editor's Create menu, holding a reward's type, probability, sprite and two
 * colours.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "InGameReward", menuName = "InGameReward")]
public class InGameReward : ScriptableObject {

    public InGameRewardsType type;
    public float probability;
    public Sprite sprite;

	public Color   mainColor	= Color.white;
	public Color   secondaryColor = Color.white;


}
