using UnityEngine;

// hands out the scene's bosses and brings the current one in when the camera reaches its intro trigger
public class BossManager : MonoBehaviour {

    public static BossManager instance;

    // the scene's bosses, inactive until called; a boss id is its index here
    public Boss[] bosses;

    const float TriggerX = 4.5f;
    const float TriggerWidth = 9f;

    void Awake() {
        instance = this;
    }

    public Boss GetBossById(int id) {
        return bosses[id];
    }

    // stage 1 gets the first boss; after the last one the list starts again
    public Boss GetBoss(int stage) {
        return bosses[(stage - 1) % bosses.Length];
    }

    // on the patterns' layer, so the pattern manager trigger meets it as it meets a pattern
    public void InstantiateTrigger(float y) {
        GameObject trigger = new GameObject(Tags.BossIntroTrigger);
        trigger.tag = Tags.BossIntroTrigger;
        trigger.layer = Layers.Patterns;
        trigger.transform.position = new Vector3(TriggerX, y, 0f);

        BoxCollider2D col = trigger.AddComponent<BoxCollider2D>();
        col.isTrigger = true;
        col.size = new Vector2(TriggerWidth, 1f);
    }

    public void BossIntro() {
        FindObjectOfType<PatternManager>().boss.CallBoss();
    }
}
