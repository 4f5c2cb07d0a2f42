/*
 * Relabels the button every frame from ad readiness and shows the default ad when pressed.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsButton : MonoBehaviour
{
    public UnityEngine.UI.Text text;

    void Update()
    {
        if (Advertisement.IsReady())
        {
            text.text = "Watch Video";
        }
        else
        {
            text.text = "Waiting...";
        }
    }

    public void ShowTestAd()
    {
        Advertisement.Show();
    }

}
