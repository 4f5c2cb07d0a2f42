/*
 * Runs a trap platform. The first collider to enter its 2D trigger starts a SelfShaker shake, and
 * Update then uses Easing.Linear over duration seconds to move movingBar's local Y and to change
 * two supports' Y position and Y scale from recorded start values. When the time is up, Update
 * turns off the Mill components and stops. OnEnable records the start values the first time and
 * restores them on later enables, so the trap can fire again.
 */
using UnityEngine;

public class IndianaJones : MonoBehaviour
{
    bool triggerOn = false; // for the falling platforms
    float originalY;
    public float span = -2.74f;
    float triggerTime;
    public float duration = 2.3f;
    public GameObject movingBar;
    bool finished = false;
    public Mill[] supportJuice;

    public GameObject[] supports;

    float originalSupportYScale;
    public float targetSupportScale = (9.1f);
    float originalSupportYPosition;
    public float targetSupportYPosition = (-1.37f);

    bool firstTime = true;
    public void OnEnable()
    {
        if (firstTime)
        {
            firstTime = false;
            InitializeValues();
            MovingPartsRotation(false);
            // Turns targetSupportScale into a difference from the starting Y scale, as it is
            // passed to Easing.Linear beside originalSupportYScale. For example, a start scale of
            // 3 gives 9.1 - 3 = 6.1. This runs only once, so the field keeps the difference on
            // later enables.
            targetSupportScale -= originalSupportYScale;
        }
        else
        {
            triggerOn = false;
            movingBar.transform.localPosition = new Vector3(movingBar.transform.localPosition.x, originalY, movingBar.transform.localPosition.z);
            MovingPartsRotation(false);
            supports[0].transform.localScale = new Vector3(supports[0].transform.localScale.x, originalSupportYScale, supports[0].transform.localScale.z);
            supports[1].transform.localScale = new Vector3(supports[1].transform.localScale.x, originalSupportYScale, supports[1].transform.localScale.z);
            supports[0].transform.localPosition = new Vector3(supports[0].transform.localPosition.x, originalSupportYPosition, supports[0].transform.localPosition.z);
            supports[1].transform.localPosition = new Vector3(supports[1].transform.localPosition.x, originalSupportYPosition, supports[1].transform.localPosition.z);
            finished = false;
        }

        
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        
        // Any collider starts the motion, since there is no tag check. triggerOn then stays true
        // until a later OnEnable clears it, so further contacts do nothing.
        if (!triggerOn)
        {
            GetComponent<SelfShaker>().Shake();
            SetValuesForEasing();
        }
    }

    void SetValuesForEasing()
    {
        triggerOn = true;
        triggerTime = Time.timeSinceLevelLoad;

        // Re-reads the start values from the current transforms and switches the Mill components
        // on while the motion runs.
        InitializeValues();


    }

    void InitializeValues()
    {
        originalY = movingBar.transform.localPosition.y;
        MovingPartsRotation(true);
        // Both supports are eased from values read only from supports[0].
        originalSupportYScale = supports[0].transform.localScale.y;
        originalSupportYPosition = supports[0].transform.localPosition.y;
    }

    void MovingPartsRotation( bool state)
    {
        for (int i = 0; i < 2; i++)
        {
            supportJuice[i].GetComponent<Mill>().enabled = state;
        }
    }
    void Update()
    {
       
        if (triggerOn && !finished)
        {
            float timePassed = Time.timeSinceLevelLoad - triggerTime;
            movingBar.transform.localPosition = new Vector3(movingBar.transform.localPosition.x,
              Easing.Linear(timePassed,originalY,span,duration));

            for (int i = 0; i < 2; i++)
            {
                supports[i].transform.localPosition = new Vector3(supports[i].transform.localPosition.x,
                  Easing.Linear(timePassed, originalSupportYPosition, targetSupportYPosition, duration));
                supports[i].transform.localScale = new Vector3(supports[i].transform.localScale.x,
                  Easing.Linear(timePassed, originalSupportYScale, targetSupportScale, duration));
            }

            // Once duration has passed, finished stops further easing, so the parts stay where the
            // last frame put them.
            if (Time.timeSinceLevelLoad - triggerTime > duration)
            {
                MovingPartsRotation(false);
                finished = true;
            }
             
        }
    }
}
