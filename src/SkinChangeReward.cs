/*
 * Holds only a reference to the Text that shows the reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinChangeReward : MonoBehaviour {

    public Text rewardText;

}
