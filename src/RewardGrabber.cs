/*
 * Trigger that collects coins, hearts and in-game skin unlocks by tag: it plays each one's Grabbed
 * animation, credits it through the RewardManager and destroys the object three seconds later.
 */
using UnityEngine;

public class RewardGrabber : MonoBehaviour
{

    public RewardManager rManager;

    private void OnTriggerEnter2D(Collider2D col)
    {
        switch (col.gameObject.tag)
        {
            case "Coin":
                
                col.GetComponent<Animator>().SetTrigger("Grabbed");
                // Disabling the collider stops the same pickup from being credited again while its
                // animation plays.
                col.enabled = false;
                rManager.GrabbedCoins();
                Destroy(col.gameObject, 3);
                break;

            case "Heart":

                col.GetComponent<Animator>().SetTrigger("Grabbed");
                col.enabled = false;
                rManager.GrabbedHeart();

                Destroy(col.gameObject, 3);

                break;

            case "InGameUnlockSkin":

                col.GetComponent<Animator>().SetTrigger("Grabbed");
                col.enabled = false;
                rManager.GrabbedSkin();

                Destroy(col.gameObject, 3);

                break;

            default:
                break;


        }
    }
}
