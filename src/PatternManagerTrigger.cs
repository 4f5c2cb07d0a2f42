/*
 * Trigger collider that reports entering Pattern objects to the PatternManager as completed and
 * starts the BossManager's intro when a tagged trigger enters.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class PatternManagerTrigger : MonoBehaviour {

    PatternManager pm;
    BossManager bm;

    // Use this for initialization
    void Start () {
        pm = FindObjectOfType<PatternManager>();
        bm = FindObjectOfType<BossManager>();
    }

    private void OnTriggerEnter2D(Collider2D target)
    {
        Pattern pattern = target.gameObject.GetComponent<Pattern>();
        // A Pattern component wins over tags, so a Pattern object is never checked for the tags
        // below.
        if (pattern != null)
        {
            pm.PatternCompleted(pattern);
        } else if (target.tag == "BossIntroTrigger") {
            print("Calling Boss Intro");
            bm.BossIntro();
        }
        else if (target.tag == "StopCamera") {
            print("Stopping Camera");
        }
    }
}
