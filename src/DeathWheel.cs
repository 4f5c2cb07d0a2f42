/*
 * The DeathWheel boss plays its intro section, then switches to firstSection's Regular clips when
 * the intro ends. At each timeline time it throws or rotates one of its wheels, taking them in
 * turn. It follows the camera once Boss enables that, and pressing K deals the default damage.
 */
using UnityEngine;

// the boss that throws and rotates the Wheels
public class DeathWheel : Boss {

    [Header("Sections")]
    public BossBehaviourSection firstSection;

    [Header("Behaviour")]
    public float rotationDegrees = 90f;

    [Header("References")]
    public Wheel[] wheels;

    /// <summary>
    /// These are the behaviour numbers used in a section's timeline.
    /// </summary>
    public const int THROW = 1;
    public const int KINEMATIC_THROW = 2;
    public const int ROTATE_CW = 3;
    public const int ROTATE_CCW = 4;
    int nextWheel;
    void Start () {
        InitializeBoss();
        StartSelectingCLips(introSection, BossBehaviourType.Transition);
    }


    void Update () {

        if (Input.GetKeyDown(KeyCode.K)) {
            DamageBoss();
        }

        if (followCamera) {
            FollowCamera();
        }

        // CheckMeasureCount can start the next clip and reset the timeline index, so it runs
        // before the attack check.
        CheckMeasureCount();
        CheckForNextBehaviourTime();
    }


    // each behaviour moves the next wheel in turn
    protected override void DoBehaviour(int behaviour) {
        Wheel wheel = wheels[nextWheel];
        // The wheel index advances before the switch, even for an unknown behaviour, so with 3
        // wheels the order is 0, 1, 2, 0.
        nextWheel = (nextWheel + 1) % wheels.Length;
        switch (behaviour) {
            case DeathWheel.THROW:
                wheel.ThrowSelf(Ball.instance.transform.position, true);
                break;

            case DeathWheel.KINEMATIC_THROW:
                wheel.ThrowSelfKinematic(Ball.instance.transform.position);
                break;

            case DeathWheel.ROTATE_CW:
                wheel.Rotate(Wheel.RotationState.CW, rotationDegrees);
                break;

            case DeathWheel.ROTATE_CCW:
                wheel.Rotate(Wheel.RotationState.CCW, rotationDegrees);
                break;

            default:
                break;
        }
    }

    protected override void BossEvent(BossEvents e) {
        // The base call keeps the camera following from IntroEndMinusTwo on.
        base.BossEvent(e);
        // Starting Regular here sets playing again, so ClipEnded does not also queue its own next
        // clip.
        if (e == BossEvents.IntroEnded) {
            SetSection(firstSection);
            SetBehaviourType(BossBehaviourType.Regular);
        }
    }
}
