/*
 * StartLerp shows both numbers and starts the timer. Each Update then eases a down to 0 and b up
 * to a + b over duration, with an "x" prefix. Once the elapsed time passes duration, EndLerp
 * writes the exact end values and raises OnFinishedLerp.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A script that lerps between a and b and displays the result in a ui text component.
/// </summary>
public class TwoNumberLerper : MonoBehaviour {

    public float duration;
    public Easing.EaseMode easeMode = Easing.EaseMode.QuadIn;
    public Text aNumberDisplay;
    public Text bNumberDisplay;

    [HideInInspector]
    public bool lerping;

    int aNumber;
    int bNumber;
    int finalBNumber;
    float startLerpTime;
    bool useParticles = true;

    public event FinishedLerp OnFinishedLerp;
    public delegate void FinishedLerp();

    void Update () {
        if (lerping) {
            float lerpTime = Time.timeSinceLevelLoad - startLerpTime;
            int aShow = (int)Easing.Lerp(easeMode, aNumber, 0, lerpTime/duration);
            // The eased value is truncated to an int: with a at 5 and b at 10, a counts down to 0
            // while b counts up to 15.
            int bShow = (int)Easing.Lerp(easeMode, bNumber, (bNumber +aNumber), lerpTime / duration);
            
            aNumberDisplay.text = "x" + aShow;
            bNumberDisplay.text = "x" + bShow;


            if (lerpTime > duration ) {
                EndLerp();
            }
        }
    }

    public void EndLerp() {
        lerping = false;
        aNumberDisplay.text = "x" + 0;
        bNumberDisplay.text = "x" + finalBNumber;
        this.OnFinishedLerp();
    }

    public void StartLerp(int aNumber, int bNumber) {
        this.aNumber = aNumber;
        this.bNumber = bNumber;
        // Stored so that EndLerp shows the exact sum even when truncation left the last frame
        // short of it.
        finalBNumber = aNumber + bNumber;
        aNumberDisplay.text = "x" + this.aNumber;
        bNumberDisplay.text = "x" + this.bNumber;
        lerping = true;
        startLerpTime = Time.timeSinceLevelLoad;
    }
}
