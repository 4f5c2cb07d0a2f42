/*
 * Flies straight at the ball, re-aiming on each physics step, and for initialBoostTime seconds
 * after being enabled moves 1.45 times faster: a speed of 4 gives 5.8 units per second for the
 * first 0.45 s.
 */
using UnityEngine;

public class TrackerProjectile : MonoBehaviour {
    public float speed;
    Transform target;
    Transform trans;
    float startTime;

    public float initialBoostTime = 0.45f;

	void Start () {
        target = Ball.instance.transform;
        trans = transform;
	}

    private void OnEnable() {
        target = Ball.instance.transform;
        startTime = Time.timeSinceLevelLoad;
    }

    void FixedUpdate () {
        Vector3 dir = target.position - trans.position;
        dir = dir.normalized;
        if (Time.timeSinceLevelLoad > startTime + initialBoostTime) {
            trans.position = trans.position + dir * speed * Time.deltaTime;
        } else {
            trans.position = trans.position + dir * speed * 1.45f * Time.deltaTime;
        }
	}
}
