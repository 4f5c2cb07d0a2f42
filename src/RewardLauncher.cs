/*
 * Spawns one reward on Start: it picks a prefab by weighted chance and shakes, then after
 * explosionTime it launches the reward downward with spin, scatters pooled bottom-bar pickups,
 * spawns an explosion and destroys itself. prefabs and probs are parallel arrays read with the
 * same index.
 */
using System.Collections;
using UnityEngine;

public class RewardLauncher : MonoBehaviour {

	public GameObject[] prefabs;
	[Range(0f, 10f)]
	public float[] probs;
	private int rewardsCount;
	private GameObject selectedReward;
    public SelfShaker shaker;
    public float explosionTime;

    public StandardJuice explosion;

    public GameElement bottomBarPUPrefab;
    public float force = 25f, torque = 10f, bBForce = 10f;

	void Start () {
		SelectReward ();
        shaker.Shake();
		StartCoroutine (Explode ());
	}

	IEnumerator Explode () {
        yield return new WaitForSeconds(explosionTime);
        LaunchReward ();
        ThrowBottomBarPUs();

        Instantiate(explosion, transform.position, Quaternion.identity);
		Destroy(this.gameObject);
	}

	void LaunchReward () {
        GameObject reward = Instantiate(selectedReward, transform.position, Quaternion.identity);
        Rigidbody2D rigidReward = reward.GetComponent<Rigidbody2D>();

		if (rigidReward) {
			rigidReward.AddForce (new Vector2 (0, -force), ForceMode2D.Impulse);
			rigidReward.AddTorque (torque, ForceMode2D.Impulse);
		}
	}

    void ThrowBottomBarPUs()
    {
        // The integer Random.Range excludes its upper bound, so 8 to 14 pickups are thrown, each
        // starting one unit out along a random whole-degree direction.
        int puCount = Random.Range(8, 15);

        for(int i = 0; i < puCount; ++i)
        {
            var angle = Random.Range(0, 360);
            var direction = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));
            GameElement bb = bottomBarPUPrefab.GetPooledInstance<GameElement>();
            bb.transform.position = transform.position + new Vector3(direction.x, direction.y);
            bb.GetComponent<Rigidbody2D>().AddForce(direction * bBForce * Random.Range(.8f, 1.2f), ForceMode2D.Impulse);
        }
    }

	private void SelectReward () {
		rewardsCount = probs.Length;
		int selectedRewardIndex = ChooseFromTotalRewardsOptions(probs, rewardsCount);

		selectedReward = prefabs[selectedRewardIndex];
	}

	private int ChooseFromTotalRewardsOptions(float[] probs, int count) {
		float total = 0;
		for (int n = 0; n < count; ++n) {
			total += probs[n];
		}

		// Weighted pick: with probs {1, 3} the total is 4. A random point of 2.5 is not below 1,
		// so it drops to 1.5, which is below 3, and index 1 is returned. Falling through the loop
		// returns the last index.
		float randomPoint = Random.value * total;

		for (int h = 0; h < count; ++h) {
			if (randomPoint < probs[h]) {
				return h;
			}
			else {
				randomPoint -= probs[h];
			}
		}
		return count - 1;
	}
}
