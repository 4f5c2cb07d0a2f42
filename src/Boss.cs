using UnityEngine;

// base of the bosses. A boss fights in time with its music: it plays the clips of its current
// section on src one after another, raises BossEvents when a clip ends (and in the last two
// measures of the intro) and attacks at the times of the section's timeline.
// Transition clips are the intro; after it the fight alternates Regular (attack) and Break clips.
// The subclass calls InitializeBoss and StartSelectingCLips from its Start and
// CheckMeasureCount and CheckForNextBehaviourTime from its Update.
public abstract class Boss : MonoBehaviour {

    public const int DefaultDamage = 10;

    [Header("Health")]
    public int maxHealth = 100;
    public int health;
    // alive from the start, so PatternManager serves the boss patterns before the boss comes in
    public bool isAlive = true;
    public HealthBar healthBar;

    [Header("Fight")]
    public bool enableAttacks;
    public bool followCamera;
    public Vector2 cameraOffset = new Vector2(0f, 4f);

    [Header("Music")]
    public AudioSource src;
    public BossBehaviourSection introSection;

    [Header("Patterns")]
    public Pattern firstPattern;
    public float introTriggerOffset;
    public Pattern[] patterns;
    public int[] patternSequence;

    protected Animator anim;

    BossBehaviourSection section; // where the next clips come from
    BossBehaviourSection clipSection; // section of the clip playing
    BossBehaviourType behaviourType; // type of the clip playing
    bool playing;
    int nextTimeIndex;
    int introMeasuresToAnnounce;
    int sequenceIndex;

    // wraps around the sequence, so the patterns keep coming however long the fight lasts
    public int patternIndex {
        get { return sequenceIndex; }
        set { sequenceIndex = value % patternSequence.Length; }
    }

    // the patterns are served in a shuffled order, repeated while the boss lives
    public void SetPatterns(Pattern[] patterns) {
        this.patterns = patterns;
        patternSequence = new int[patterns.Length];
        for (int i = 0; i < patternSequence.Length; i++) {
            patternSequence[i] = i;
        }
        for (int i = patternSequence.Length - 1; i > 0; i--) {
            int j = Random.Range(0, i + 1);
            int swap = patternSequence[i];
            patternSequence[i] = patternSequence[j];
            patternSequence[j] = swap;
        }
        sequenceIndex = 0;
    }

    // activates the boss; its Start begins the fight
    public void CallBoss() {
        gameObject.SetActive(true);
        BossEvent(BossEvents.BossCalled);
    }

    protected void InitializeBoss() {
        anim = GetComponent<Animator>();
        health = maxHealth;
        isAlive = true;
        enableAttacks = true;
        followCamera = false;
        if (healthBar) {
            healthBar.SetTargetHealth(HealthPercent());
        }
    }

    protected void StartSelectingCLips(BossBehaviourSection section, BossBehaviourType type) {
        this.section = section;
        PlayClip(type);
    }

    // the new section's clips are used from the next clip on
    protected void SetSection(BossBehaviourSection section) {
        this.section = section;
    }

    // switches at once: a clip of the new type replaces the one playing
    protected void SetBehaviourType(BossBehaviourType type) {
        PlayClip(type);
    }

    void PlayClip(BossBehaviourType type) {
        AudioClip[] clips = section.GetClips(type);
        behaviourType = type;
        clipSection = section;
        nextTimeIndex = 0;
        introMeasuresToAnnounce = type == BossBehaviourType.Transition ? 2 : 0;
        src.clip = clips[Random.Range(0, clips.Length)];
        src.Play();
        playing = true;
    }

    protected void CheckMeasureCount() {
        if (!playing || !isAlive) {
            return;
        }
        if (!src.isPlaying) {
            ClipEnded();
            return;
        }

        float measuresLeft = (src.clip.length - src.time) / clipSection.MeasureLength;
        if (introMeasuresToAnnounce == 2 && measuresLeft <= 2f) {
            introMeasuresToAnnounce = 1;
            BossEvent(BossEvents.IntroEndMinusTwo);
        }
        if (introMeasuresToAnnounce == 1 && measuresLeft <= 1f) {
            introMeasuresToAnnounce = 0;
            BossEvent(BossEvents.IntroEndMinusOne);
        }
    }

    // the subclass may pick the next section and type on the event; if it doesn't, the fight goes on
    // with the type that follows the one that ended
    void ClipEnded() {
        BossBehaviourType ended = behaviourType;
        playing = false;
        switch (ended) {
            case BossBehaviourType.Transition:
                BossEvent(BossEvents.IntroEnded);
                break;
            case BossBehaviourType.Regular:
                BossEvent(BossEvents.RegularEnded);
                break;
            case BossBehaviourType.Break:
                BossEvent(BossEvents.BreakEnded);
                break;
        }

        if (isAlive && !playing) {
            PlayClip(ended == BossBehaviourType.Regular ? BossBehaviourType.Break : BossBehaviourType.Regular);
        }
    }

    // attacks happen in the regular clips only
    protected void CheckForNextBehaviourTime() {
        if (!playing || !enableAttacks || behaviourType != BossBehaviourType.Regular) {
            return;
        }

        BossBehaviourTime[] timeline = clipSection.timeline;
        while (nextTimeIndex < timeline.Length && src.time >= timeline[nextTimeIndex].time) {
            int behaviour = timeline[nextTimeIndex].behaviour;
            nextTimeIndex++;
            DoBehaviour(behaviour);
        }
    }

    public void DamageBoss(int damage = DefaultDamage) {
        if (!isAlive) {
            return;
        }

        health = Mathf.Max(health - damage, 0);
        if (healthBar) {
            healthBar.SetTargetHealth(HealthPercent());
        }
        BossEvent(BossEvents.BossDamaged);
        HandleDamage();
    }

    int HealthPercent() {
        return health * 100 / maxHealth;
    }

    protected void FollowCamera() {
        Vector3 cam = Camera.main.transform.position;
        transform.position = new Vector3(cam.x + cameraOffset.x, cam.y + cameraOffset.y, transform.position.z);
    }

    protected virtual void DoBehaviour(int behaviour) {
        Debug.LogWarning(name + " has no behaviour " + behaviour);
    }

    // the boss comes on screen two measures before its intro ends
    protected virtual void BossEvent(BossEvents e) {
        if (e == BossEvents.IntroEndMinusTwo) {
            followCamera = true;
        }
    }

    protected virtual void HandleDamage() {
        if (health <= 0) {
            KillBoss();
        }
    }

    protected virtual void KillBoss() {
        followCamera = false;
        enableAttacks = false;
        isAlive = false;
        src.Stop();
    }
}
