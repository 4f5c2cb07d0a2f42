/*
 * Drives a two-gun boss through an intro, a first section and a second section using the base Boss
 * timing. Start begins the intro as a Transition. BossEvent then moves to firstSection and fires
 * the open and close animator triggers. HandleDamage switches to secondSection or kills the boss,
 * depending on health. DoBehaviour turns behaviour codes into gun shots, and hits from
 * ExternalTrigger arrive through OnExternalTriger.
 */
using UnityEngine;

public class TestBoss : Boss, ITriggerable {

    [Header("Sections")]
    public BossBehaviourSection firstSection;
    public BossBehaviourSection secondSection;
    public int secondSectionHealth;

    [Header("Behaviour")]
    public int bossDamagePerAttack = 20;

    [Header("References")]
    public BossFakeGun gun2;
    public BossFakeGun gun1;
    public SelfShaker centerDamageShaker;
    public ExternalTrigger damageTrigger;

    /// <summary>
    /// Behaviour codes read by DoBehaviour: 1 fires gun1, 2 fires gun2 and 3 fires both; any other
    /// code does nothing.
    /// </summary>
    public const int LEFT_GUN = 1;
    public const int RIGHT_GUN =2;
    public const int BOTH_GUNS =3;
    void Start () {
        InitializeBoss();
        StartSelectingCLips(introSection, BossBehaviourType.Transition);
	}
	

	void Update () {

        // Pressing K calls DamageBoss with no arguments, as a keyboard damage shortcut.
        if (Input.GetKeyDown(KeyCode.K)) {
            DamageBoss();
        }

        if (followCamera) {
            FollowCamera();
        }

        CheckMeasureCount();
        CheckForNextBehaviourTime();
    }


    protected override void DoBehaviour(int behaviour) {
        switch (behaviour) {
            case TestBoss.LEFT_GUN:
                gun1.FireProjectile();
                break;

            case TestBoss.RIGHT_GUN:
                gun2.FireProjectile();
                break;

            case TestBoss.BOTH_GUNS:
                gun1.FireProjectile();
                gun2.FireProjectile();
                break;

            default:
                break;
        }
    }

    protected override void BossEvent(BossEvents e) {

        switch (e) {
            case BossEvents.IntroEnded:              
                SetSection(firstSection);
                SetBehaviourType(BossBehaviourType.Regular);
                break;

            case BossEvents.BossCalled:
                break;

            case BossEvents.BossDamaged:
                anim.SetTrigger("close");
                    break;

            case BossEvents.RegularEnded:
                anim.SetTrigger("open");
                // Clears the used flag on the damage trigger as the boss opens after a regular
                // phase.
                damageTrigger.used = false;
                break;

            case BossEvents.BreakEnded:
                anim.SetTrigger("close");
                break;

            case BossEvents.IntroEndMinusOne:
                break;

            case BossEvents.IntroEndMinusTwo:
                followCamera = true;
                anim.SetTrigger("intro");
                break;

            default:
                break;
        }
    }
    protected override void HandleDamage() {
        ShakeManager.instance.Shake(ShakeOrigin.DamageBoss);
        // Every hit that leaves health in (0, secondSectionHealth] sets secondSection again; with
        // a threshold of 50, health 40 switches sections and health 0 calls KillBoss.
        if (health <= secondSectionHealth && health > 0) {
            SetSection(secondSection);
            SetBehaviourType(BossBehaviourType.Regular);
        } else if (health <= 0) {
            KillBoss();
        } 
    }

    protected override void KillBoss() {
        followCamera = false;

        // GetComponentsInChildren also returns this object's own colliders, so the whole boss
        // stops colliding.
        Collider2D[] cols = GetComponentsInChildren<Collider2D>();
        foreach (Collider2D col in cols) {
            col.enabled = false;
        }

        enableAttacks = false;
        isAlive = false;
        src.Stop();
    }


    /// <summary>
    /// triggerId is ignored; each trigger deals bossDamagePerAttack, which defaults to 20.
    /// </summary>
    public void OnExternalTriger(int triggerId = 0) {
        DamageBoss(bossDamagePerAttack);
    }
}
