/*
 * Applies and times every item and power-up effect on the ball. UseDoubleTapItem and
 * ActivatePowerUp send an item or pickup type to a Do method. That method changes the ball, the
 * camera or the time scale and, for most effects, records a start time and sets a flag. Update
 * compares each flag's start time plus its duration with Time.timeSinceLevelLoad and calls the
 * matching Stop method; a few effects end through coroutines instead. Ranked items (coin picker,
 * force field, ghost safety measure) take per-rank values from ItemsManager in Start, and the
 * force field and safety measure recharge through Timer cooldowns that Update polls.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ItemsAndPowerUpsController : MonoBehaviour
{
    #region References
    [Header("References")]
    public Image doubleTapIcon;
    public Image singleTapIcon;
    public ItemsManager itemsManager;

    private bool doubleTapItemEnabled;
    private bool singleTapItemEnabled;
    

    public Rigidbody2D ballRB;
    public GameObject ballFX;
    private SpriteRenderer ballFXRenderer;
    /// <summary>
    /// The ball's x scale, captured in Start; every size effect restores both axes to this one
    /// value, so the object is taken to be uniformly scaled.
    /// </summary>
    private float originalScale;
    private Ball ball;
    public UIManager ui;
    public BottomBarManager bottomBarManager;
    public CameraMovement cameraMovement;
    public CoinPicker coinPicker;
    public GameObject rankedForceField;
    #endregion

    #region Variables
    [Header("Times")]
    public float slowTimeSeconds = 3f;

    public float ghostTime;

    public float forceFieldTime;

    public float coinPickerTime;

    public float stopCameraTime = 3f;

    public float smallSizeTime;

    public float teleportTime = 2f;

    public float noGravitytime;

    public float reverseGravitytime;

    /// <summary>
    /// Each holds Time.timeSinceLevelLoad at the moment its effect began; Update ends the effect
    /// once the current time passes this start plus the effect's duration.
    /// </summary>
    float slowTimeStartTime;
    float ghostStartTime;
    float forceFieldStartTime;
    float coinPickerStartTime;
    float stopCameraStartTime;
    float smallSizeStartTime;
    float teleportStartTime;

    public float ballSizeTime;
    Coroutine originalScaleRoutine;

    /// <summary>
    /// These tell Update which timed effects are running; each Do method sets one and the matching
    /// Stop method clears it.
    /// </summary>
    bool isSlowTime = false;
    bool isGhost = false;
    bool isForceField = false;
    bool isCoinPicker = false;
    bool isStopCamera = false;
    bool isSmallSize = false;
    bool waitingForTeleportDestination = false;
    #endregion

    #region Item Modifiers
    [Header("Values")]
    public float bigSizeScale;

    public float smallSizeScale;

    public float slowTimeFraction = 0.5f;

    /// <summary>
    /// Filled in SetRankValues; index 0 holds the rank 1 value, as mapped by GetItemValueByRank.
    /// </summary>
    public float[] coinPickerRanks;
    public float[] forceFieldRanks;
    public float[] safetyMeasureRanks;

    public float grabWallsTime;

    /// <summary>
    /// Guards DoReverseGravity so a second start is ignored until StopReverseGravity clears it.
    /// </summary>
    bool isReverseGravity;

    /// <summary>
    /// Velocity saved when the ball is hidden for a teleport and given back on landing, so the ball
    /// keeps its momentum across the jump.
    /// </summary>
    Vector2 ballRbTeleportVelocity;

    public bool buttonPressed;
    public bool safetyMeasureUnlocked;

    public bool canUseForceField;

    #endregion

    #region Timers
    [Header("Timers")]
    public Timer safetyMeasureTimer;
    public Timer rankedForceFieldTimer;
    #endregion


    #region ScoreMultiplier
    [Header("Score Multiplier")]

    public float scoreMultiplierDuration = 15;
    float scoreMultiplierStartTime;
    bool scoreMultiplierACtive = false;

    public ParticleSystem scoreMultiplierParticles;
    public StandardJuice scoreMultiplierDisplay;
    #endregion

    #region Force Field
    [Header("Force Field")]
    public GameObject forceField;
    public ParticleSystem forceFieldParticles;
    public ParticleSystem forceFieldParticles2;
    public StandardJuice forceFieldExplosion;


    public AudioSource ghostSrc;



    #endregion


    /// <summary>
    /// SetRankValues must run first, because the SetXByRank calls read the arrays it fills. The
    /// safety timer is created and marked active before SetSafetyMeasureByRank, so Update's
    /// CheckTimer(false) poll stays quiet until a use marks the timer inactive.
    /// </summary>
    void Start()
    {
        originalScale = transform.localScale.x;
        ballFXRenderer = ballFX.GetComponent<SpriteRenderer>();
        ball = GetComponent<Ball>();

        SetRankValues();

        SetCoinPickerByRank();
        SetForceFieldByRank();


        safetyMeasureTimer = new Timer();
        safetyMeasureTimer.SetActive();

        SetSafetyMeasureByRank();
    }

    /// <summary>
    /// The safety measure is gated on the Ghost rank; at rank 0 it stays locked and Update never
    /// polls its timer.
    /// </summary>
    void SetSafetyMeasureByRank()
    {
        int ghostRank = GetItemRank(DoubleTapItem.Ghost);
        if (ghostRank > 0)
        {
            safetyMeasureUnlocked = true;
            EnableSafetyMeasure();
        }
    }

    /// <summary>
    /// The array length comes from the coin picker's rankValues, so the force field and ghost
    /// arrays must be at least that long or the loop throws IndexOutOfRangeException.
    /// </summary>
    void SetRankValues()
    {
        int arrayLength = ItemsManager.instance.coinPickerItem.rankValues.Length;

        coinPickerRanks = new float[arrayLength];

        forceFieldRanks = new float[arrayLength];

        safetyMeasureRanks = new float[arrayLength];

        for (int i = 0; i < arrayLength; i++)
        {
            coinPickerRanks[i] = ItemsManager.instance.coinPickerItem.rankValues[i];

            forceFieldRanks[i] = ItemsManager.instance.forceFieldItem.rankValues[i];

            safetyMeasureRanks[i] = ItemsManager.instance.ghostItem.rankValues[i];
        }
    }

    /// <summary>
    /// A ranked coin picker stays on for good, with its collider radius taken from the rank table;
    /// for example, rank 2 uses coinPickerRanks[1].
    /// </summary>
    public void SetCoinPickerByRank()
    {
        int cpRank = GetItemRank(DoubleTapItem.CoinPicker);

        if (cpRank > 0)
        {

            coinPicker.gameObject.SetActive(true);
            coinPicker.col.radius = GetItemValueByRank(coinPickerRanks, DoubleTapItem.CoinPicker);
        }
    }

    /// <summary>
    /// canUseForceField is what lets Update raise the ranked force field again after its cooldown;
    /// rank 0 leaves it off.
    /// </summary>
    public void SetForceFieldByRank()
    {
        int ffRank = GetItemRank(DoubleTapItem.ForceField);

        if (ffRank > 0)
        {
            ActivateRAnkedForceField();
            canUseForceField = true;
        }
        else
            canUseForceField = false;
    }

    /// <summary>
    /// Ranks count from 1 and arrays from 0, so a rank maps to index rank-1. Rank 2 returns
    /// values[1]; rank 5 logs the error and the clamp caps the index at 3, so it returns values[3].
    /// </summary>
    public static float GetItemValueByRank(float[] values, int itemRank)
    {
        if(itemRank > ItemsManager.MaxRank)
        {
            Debug.LogError("Item Rank Exceeds Max Rank");
        }
        itemRank = Mathf.Clamp(itemRank-1, -1, 3);
        return values[itemRank];
    }

    public static float GetItemValueByRank(float[] values, DoubleTapItem itemType)
    {
        int rank = GetItemRank(itemType);
        return GetItemValueByRank(values, rank);
    }

    /// <summary>
    /// Reads the saved rank from the game state by the enum's integer value, so the enum order must
    /// match the order of unlockedItemsRank.
    /// </summary>
    public static int GetItemRank(DoubleTapItem itemType)
    {
        return FlowSingleton.instance.gameState.unlockedItemsRank[(int)itemType];
    }

    /// <summary>
    /// Shows the passive shield and sets the ball flag that DestroyRankedForceFieldAndSetTime
    /// checks before using the shield up.
    /// </summary>
    void ActivateRAnkedForceField()
    {
        rankedForceField.SetActive(true);

        ball.isForceFieldActive = true;
    }

    /// <summary>
    /// Uses up the passive shield once: it hides the shield, grows the force field button and
    /// starts a cooldown whose length comes from the rank table. SetTime(0f, false) marks the timer
    /// inactive, which is the state Update's CheckTimer(false) poll waits for, so the shield comes
    /// back after the cooldown. The flag check makes further calls do nothing while the shield is
    /// down.
    /// </summary>
    internal void DestroyRankedForceFieldAndSetTime()
    {
        if (ball.isForceFieldActive)
        {
            rankedForceField.SetActive(false);

            ball.isForceFieldActive = false;

            itemsManager.buttons[itemsManager.forceFieldButtonId].Grow();

            rankedForceFieldTimer.timer = GetItemValueByRank(forceFieldRanks, DoubleTapItem.ForceField);

            rankedForceFieldTimer.SetTime(0f, false);

            // The explosion effect is taken from a pool and placed at the ball.
            StandardJuice juice =forceFieldExplosion.GetPooledInstance<StandardJuice>();
            juice.transform.position = Ball.instance.transform.position;
            
        }
    }


    #region Safety Measures
    /// <summary>
    /// Arms the safety measure; marking the timer active keeps Update's CheckTimer(false) poll from
    /// calling this again on every frame.
    /// </summary>
    void EnableSafetyMeasure()
    {
        ball.isSafetyMeasureActive = true;
        safetyMeasureTimer.SetActive();
    }

    /// <summary>
    /// Spends the armed safety measure. The ball turns ghost at once (half alpha, layer 24) and
    /// Update ends that after ghostTime, while the timer counts down a cooldown before
    /// EnableSafetyMeasure arms it again. For example, with Ghost rank 2 and safetyMeasureRanks[1]
    /// = 8, calling SetTime at t=20 re-arms it just after t=28.
    /// </summary>
    internal void UseSafetyMeasureAndSetTime()
    {
        ball.isSafetyMeasureActive = false;
        itemsManager.buttons[itemsManager.ghostButtonId].Grow();
        isGhost = true;
        int ghostRank = GetItemRank(DoubleTapItem.Ghost);
        if(ghostRank > 0)
        {
            safetyMeasureTimer.timer = GetItemValueByRank(safetyMeasureRanks, ghostRank);
            ghostSrc.Play();
        }
        else
        {
            // With no Ghost rank, the first table entry sets the cooldown.
            safetyMeasureTimer.timer = safetyMeasureRanks[0];
        }

        
        safetyMeasureTimer.SetTime(0f, false);

        // Shares ghostStartTime and isGhost with the ghost item, so whichever of the two started
        // last decides when the ghost ends.
        ghostStartTime = Time.timeSinceLevelLoad;

        ball.rend.color = new Color(ball.rend.color.r, ball.rend.color.g, ball.rend.color.b, 0.5f);
        ball.gameObject.layer = Layers.GhostBall;
    }

    void EndGhost()
    {
        isGhost = false;

        ball.rend.color = new Color(ball.rend.color.r, ball.rend.color.g, ball.rend.color.b, 1f);

        ball.gameObject.layer = Layers.Player;
    }
#endregion

    /// <summary>
    /// Polls each running effect every frame. Durations are measured in Time.timeSinceLevelLoad,
    /// which advances at Time.timeScale, so during slow time every duration here lasts longer in
    /// real seconds.
    /// </summary>
    public void Update()
    {

        // CheckTimer(false) becomes true once the timer is inactive and its cooldown has passed.
        if(canUseForceField && rankedForceFieldTimer.CheckTimer(false))
        {
            ActivateRAnkedForceField();
            
        }

        if(isForceField && Time.timeSinceLevelLoad > forceFieldStartTime + forceFieldTime)
        {
            StopForceField();
        }

        if(safetyMeasureUnlocked && safetyMeasureTimer.CheckTimer(false))
        {
            EnableSafetyMeasure();
        }

        if(isGhost && Time.timeSinceLevelLoad > ghostStartTime + ghostTime)
        {
            EndGhost();
        }
        
        // With slowTimeFraction 0.5, a 3-second slow time lasts about 6 real seconds, because the
        // clock it is measured against runs at half speed.
        if (isSlowTime && Time.timeSinceLevelLoad > slowTimeStartTime + slowTimeSeconds)
        {
            StopSlowTime();
        }
        if (isGhost && Time.timeSinceLevelLoad > ghostStartTime + ghostTime)
        {
            StopGhost();
        }
       
        if (isCoinPicker && Time.timeSinceLevelLoad > coinPickerStartTime + coinPickerTime)
        {
            StopCoinPicker();
        }
        if (isStopCamera && Time.timeSinceLevelLoad > stopCameraStartTime + stopCameraTime)
        {
            StopStopCamera();
        }
        if (isSmallSize && Time.timeSinceLevelLoad > smallSizeStartTime + smallSizeTime)
        {
            StopSmallSize();
        }
        // A teleport that no tap aimed lands at a random spot after teleportTime.
        if (waitingForTeleportDestination && Time.timeSinceLevelLoad > teleportStartTime + teleportTime)
        {
            print("no destianation was set");
            NoTeleportDestinationWasSet();
        }

        if(scoreMultiplierACtive && Time.timeSinceLevelLoad > scoreMultiplierStartTime + scoreMultiplierDuration)
        {
            StopScoreMultiplier();
        }
    }

    /// <summary>
    /// Taps only matter while a teleport waits for a destination. The screen position is converted
    /// to world space through the main camera, and Teleport keeps the ball's own z.
    /// </summary>
    public void InputUseItem(Vector3 tapPosition)
    {


        if (waitingForTeleportDestination)
        {
            Teleport(Camera.main.ScreenToWorldPoint(tapPosition));
        }
    }

    /// <summary>
    /// Sends each double-tap item to its effect; BarsByCoins runs stop camera and BarsByTime runs
    /// small size. buttonPressed is set even for types that have no case.
    /// </summary>
    public void UseDoubleTapItem(DoubleTapItem itemType)
    {

        buttonPressed = true;
        switch (itemType)
        {
            case DoubleTapItem.SlowTime:
                DoSlowTime();
                break;
            case DoubleTapItem.Ghost:

                DoGhost();

                break;
            
            case DoubleTapItem.ForceField:

                DoForceField();

                break;

            case DoubleTapItem.CoinPicker:

                DoCoinPicker();

                break;
           
            case DoubleTapItem.BarsByCoins:
                DoStopCamera();
                break;
            case DoubleTapItem.BarsByTime:
                
                DoSmallSize();

                break;
            case DoubleTapItem.Teleport:

                DoTeleport();

                break;


            default:
                break;
        }


    }

    /// <summary>
    /// Picking up an item only raises its stored rank; the rank-based setup methods read that rank.
    /// </summary>
    internal void GrabedDoubleTapItem(DoubleTapItem item)
    {
        itemsManager.IncreaseItemRank((int)item);
    }

    /// <summary>
    /// Routes a pickup to its effect. SlowTime, SmallSize and PushField reuse the double-tap item
    /// methods, so a pickup and an item of the same kind share one flag and one start time.
    /// </summary>
    internal void ActivatePowerUp(PowerUpType powerUpType)
    {
        switch (powerUpType)
        {
            case PowerUpType.NoGravity:

                DoNoGravity();
                break;

            case PowerUpType.ReverseGravity:
            {
                DoReverseGravity(true);
                break;
            }

            case PowerUpType.BigSize:
                DoBigSize();
                break;
            case PowerUpType.SmallSize:
                DoSmallSize();
                break;

            case PowerUpType.BottomBar:
                DoNewBottomBar();


                break;

            case PowerUpType.ScoreMultiplier:

                DoScoreMultiplier();

                break;

            case PowerUpType.SlowTime:
                DoSlowTime();
                break;
            case PowerUpType.PushField:
                DoForceField();
                break;
            default:
                break;
        }

    }

    #region Item effects
    /// <summary>
    /// Slows the whole game clock, not just the ball, so physics, animation and the camera's
    /// Time.deltaTime scroll all slow together; ballFX shows the effect.
    /// </summary>
    void DoSlowTime()
    {
        isSlowTime = true;
        slowTimeStartTime = Time.timeSinceLevelLoad;
        Time.timeScale = slowTimeFraction;
        ballFX.SetActive(true);
    }
    
    /// <summary>
    /// Sets the time scale back to 1 rather than to a saved value.
    /// </summary>
    void StopSlowTime()
    {
        isSlowTime = false;
        Time.timeScale = 1f;
        ballFX.SetActive(false);
    }
    


    /// <summary>
    /// Makes the same alpha and layer change as the safety measure and uses the same flag and start
    /// time; StopGhost restores full alpha and layer 16.
    /// </summary>
    void DoGhost()
    {
        isGhost = true;
        ghostStartTime = Time.timeSinceLevelLoad;


        ball.rend.color = new Color(ball.rend.color.r, ball.rend.color.g, ball.rend.color.b, 0.5f);
        ball.gameObject.layer = Layers.GhostBall;





    }

    void StopGhost()
    {
        isGhost = false;
        ball.rend.color = new Color(ball.rend.color.r, ball.rend.color.g, ball.rend.color.b, 1f);
        ball.gameObject.layer = Layers.Player;
    }


    /// <summary>
    /// Particle durations are set to forceFieldTime before Play so the effect lasts as long as the
    /// field, which Update switches off after forceFieldTime.
    /// </summary>
    void DoForceField()
    {
        isForceField = true;
        forceFieldStartTime = Time.timeSinceLevelLoad;

        forceField.SetActive(true);

        ParticleSystem.MainModule main = forceFieldParticles.main;
        main.duration = forceFieldTime;

        ParticleSystem.MainModule main2 = forceFieldParticles2.main;
        main2.duration = forceFieldTime;

        forceFieldParticles.Play();
        forceFieldParticles2.Play();
    }

    void StopForceField()
    {
        isForceField = false;
        forceField.SetActive(false);
    }






    void DoCoinPicker()
    {
        isCoinPicker = true;
        coinPickerStartTime = Time.timeSinceLevelLoad;
        coinPicker.gameObject.SetActive(true);
    }

    void StopCoinPicker()
    {
        isCoinPicker = false;
        coinPicker.gameObject.SetActive(false);
        SetCoinPickerByRank();
    }


    /// <summary>
    /// The camera speed drops at once and then slows to a stop; releasing the camera resets its
    /// speed to 1.
    /// </summary>
    void DoStopCamera()
    {
        isStopCamera = true;

        stopCameraStartTime = Time.timeSinceLevelLoad;

        cameraMovement.TS_StopCamera();
    }

    void StopStopCamera()
    {
        isStopCamera = false;

        cameraMovement.TS_LetCameraGoAfterStop();
    }

    /// <summary>
    /// Sets an absolute scale, so it overwrites a big size that is already running; StopSmallSize
    /// restores originalScale.
    /// </summary>
    void DoSmallSize()
    {
        if (originalScaleRoutine != null)
            StopCoroutine(originalScaleRoutine);
        isSmallSize = true;
        smallSizeStartTime = Time.timeSinceLevelLoad;
        transform.localScale = new Vector3(smallSizeScale, smallSizeScale, 1f);
    }
    
    void StopSmallSize()
    {
        isSmallSize = false;
        transform.localScale = new Vector3(originalScale, originalScale, 1f);
    }

    /// <summary>
    /// Hides the ball, turns off its collider and makes the body kinematic, so it neither moves nor
    /// collides while waiting; the velocity is saved for Teleport to restore.
    /// </summary>
    public void DoTeleport()
    {
        ball.rend.enabled = false;
        ball.circleCol.enabled = false;

        ballRbTeleportVelocity = ball.rb.velocity;
        ball.rb.isKinematic = true;
        waitingForTeleportDestination = true;
        teleportStartTime = Time.timeSinceLevelLoad;
    }

    /// <summary>
    /// The fallback spot is the camera centre moved 2 to 4 units up and up to 2 units sideways;
    /// Teleport replaces the camera's z with the ball's.
    /// </summary>
    void NoTeleportDestinationWasSet()
    {
        Teleport(Camera.main.transform.position + new Vector3(UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(2f, 4f), 0f));

    }

    /// <summary>
    /// Undoes each DoTeleport step: place, show, collide, restore dynamics and the saved velocity.
    /// It then clears the wait flag so that Update and InputUseItem stop treating the ball as
    /// waiting.
    /// </summary>
    void Teleport(Vector3 position)
    {
        ball.transform.position = new Vector3(position.x, position.y, ball.transform.position.z);
        ball.rend.enabled = true;
        ball.circleCol.enabled = true;

        ball.rb.isKinematic = false;
        ball.rb.velocity = ballRbTeleportVelocity;
        waitingForTeleportDestination = false;
    }
    #endregion

    /// <summary>
    /// Ends through a coroutine rather than Update; WaitForSeconds uses scaled time, so slow time
    /// stretches this effect too.
    /// </summary>
    void DoBigSize()
    {
        transform.localScale = new Vector3(bigSizeScale, bigSizeScale, 1f);
        if (originalScaleRoutine != null)
            StopCoroutine(originalScaleRoutine);
        originalScaleRoutine = StartCoroutine(SetOriginalScale());
    }

    IEnumerator SetOriginalScale()
    {
        yield return new WaitForSeconds(ballSizeTime);
        transform.localScale = new Vector3(originalScale, originalScale, 1f);
    }

    void DoNewBottomBar()
    {

        bottomBarManager.ActivateRandomBar(1);
    }

    /// <summary>
    /// Subtracts rather than sets, so pickups stack and each is undone by its own coroutine. A
    /// scale of 2 becomes 0, a second pickup makes it -2, and the two +2 steps bring it back to 2.
    /// </summary>
    void DoNoGravity()
    {
        ballRB.gravityScale -= 2;

        StartCoroutine(StopNoGravity());
    }

    IEnumerator StopNoGravity()
    {
        yield return new WaitForSeconds(noGravitytime);

        ballRB.gravityScale += 2;
    }

    /// <summary>
    /// Flips the sign of the gravity scale only when isItem is true; in both cases the flag blocks
    /// an overlapping start until the coroutine ends.
    /// </summary>
    void DoReverseGravity(bool isItem = false)
    {
        if (isReverseGravity)
            return;
        isReverseGravity = true;

        if (isItem)
            ballRB.gravityScale *= -1;
        StartCoroutine(StopReverseGravity(isItem));
    }

    IEnumerator StopReverseGravity(bool isItem = false)
    {
        yield return new WaitForSeconds(reverseGravitytime);
        if (isItem)
            ballRB.gravityScale *= -1;
        isReverseGravity = false;
    }

    /// <summary>
    /// Each pickup adds one to the multiplier and restarts the shared timer, and expiry sets it
    /// straight back to 1. Two pickups 5 seconds apart give x3 until 15 seconds after the second
    /// one.
    /// </summary>
    void DoScoreMultiplier()
    {
        GameManager.instance.scoreMultiplier++;
        scoreMultiplierStartTime = Time.timeSinceLevelLoad;
        scoreMultiplierACtive = true;

        // Pooled floating text at the ball shows the new multiplier.
        StandardJuice juice = scoreMultiplierDisplay.GetPooledInstance<StandardJuice>();
        juice.transform.position = Ball.instance.transform.position;
        juice.text.text = "x" + GameManager.instance.scoreMultiplier;

        ParticleSystem.MainModule main = scoreMultiplierParticles.main;
        main.duration = scoreMultiplierDuration;
        scoreMultiplierParticles.Play();
        
        
    }

    void StopScoreMultiplier()
    {
        GameManager.instance.scoreMultiplier = 1;
        scoreMultiplierACtive = false;

        StandardJuice juice = scoreMultiplierDisplay.GetPooledInstance<StandardJuice>();
        juice.transform.position = Ball.instance.transform.position;
        juice.text.text = "x" + GameManager.instance.scoreMultiplier;     
    }

    
   

    void DoGrabWalls()
    {
        ball.grabWalls = true;

        StartCoroutine(StopGrabWalls());
    }

    IEnumerator StopGrabWalls()
    {
        yield return new WaitForSeconds(grabWallsTime);

        ball.grabWalls = false;

        ball.grabWallsJoint.enabled = false;
    }

    
}
