/*
 * The reward spot of a reward pattern. Once Position has placed it, it picks one in-game reward,
 * weighted by each reward's probability, and spawns that reward's pickup here for the ball to
 * collect (a heart, ticket, skin unlock or falling coins, handled by the Ball through their tags).
 */
using UnityEngine;

public class InGameRewardSpawner : MonoBehaviour
{
    public InGameReward[] rewards;

    /// <summary>
    /// prefabs[i] is the pickup of rewards[i].
    /// </summary>
    public GameObject[] prefabs;

    public void OnEnableByPosition()
    {
        int selected = ChooseReward();
        if (selected < 0)
        {
            return;
        }
        Instantiate(prefabs[selected], transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Returns -1 when no reward has a positive probability.
    /// </summary>
    int ChooseReward()
    {
        float total = 0f;
        for (int i = 0; i < rewards.Length; i++)
        {
            total += rewards[i].probability;
        }

        float randomPoint = Random.value * total;
        for (int i = 0; i < rewards.Length; i++)
        {
            if (rewards[i].probability > 0f && randomPoint <= rewards[i].probability)
            {
                return i;
            }
            randomPoint -= rewards[i].probability;
        }
        return -1;
    }
}
