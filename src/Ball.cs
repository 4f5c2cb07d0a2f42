/*
 * Drives the player's ball. Trigger and collision contacts are sorted by tag into pickups, hazards
 * and effects, and the ball also runs timed status effects: shifted gravity, darkness, freeze
 * drag, a time freeze, speed-zone particles and a no-bounce material swap. Event handlers start
 * these effects, and Update ends each one by comparing a stored deadline with
 * Time.timeSinceLevelLoad or Time.unscaledTime, so they only expire while Update runs. The class
 * writes the global Physics2D.gravity and Time.timeScale and exposes itself through static fields.
 * Death from a death zone or from drifting away from the camera plays an effect, deactivates the
 * ball and hands control to GameManager.PlayerDead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour
{

    /// <summary>
    /// Utility
    /// </summary>
	public GameManager gm;
    public SettingsController settingsController;
    /// <summary>
    /// Set in Awake to the most recently awakened Ball; other code reaches the ball through it.
    /// </summary>
    public static Ball instance;
    /// <summary>
    /// Speed recorded at the start of every OnCollisionEnter2D, before tag handling, so it reflects
    /// the pre-impact speed as reported in that callback.
    /// </summary>
    public static float ballVelocityMagnitude;

    /// <summary>
    /// Physics
    /// </summary>
	public Rigidbody2D rb;
    public float force = 25f;
    public float radius;
    public float topVelocity;
    float initialDrag;

    /// <summary>
    /// Rewards
    /// </summary>
    public int baseCoinReward = 100;
    public StandardJuice sparks;
    public StandardJuice coinHoop;
    public StandardJuice rankedForceFieldExplosion;

    /// <summary>
    /// Freeze
    /// </summary>
    public GameObject freezeSprite;
    public GameObject ballParticleDeathZone;
    public GameObject wavesGenerator;
    public ItemsAndPowerUpsController itemsAndPowerUpsController;
    public ShakeManager shakeManager;
    public GameObject playerHoop;
    public string currentPatternName;
    public TrailRenderer trail;
    public SpriteRenderer rend;
    /// <summary>
    /// While true, Update copies followCheckpointTransform's position onto the ball every frame.
    /// CheckpointReached sets it and ComeBackAfterVideo clears it.
    /// </summary>
    bool followCheckpoint;
    Transform followCheckpointTransform;
    bool returnedFromPause;

    /// <summary>
    /// Sparks
    /// </summary>
	public float minVelocityToSparks;

    /// <summary>
    /// Grab the walls
    /// </summary>
    [HideInInspector]
	public bool grabWalls = false;
	/// <summary>
	/// GrabWall creates this joint on the first wall grab and re-enables it on later grabs.
	/// BallInput disables it when a touch begins.
	/// </summary>
	public FixedJoint2D grabWallsJoint;
    public float grabWallsBreakForce;
    /// <summary>
    /// FixedUpdate clamps only positive x and y velocity components to this value. Negative
    /// components are left as they are.
    /// </summary>
    public float maxVelocity;
    public CircleCollider2D circleCol;

    /// <summary>
    /// Coins
    /// </summary>
    [Header("Coins")]
    public PooledObject coinPrefab;
    public ObjectPool coinPool;
    public Animator coinDisplayAnim;
    public StandardJuice rewardCoinExplosion;
    /// <summary>
    /// Freeze particles
    /// </summary>
    Coroutine freezeCoroutine;

    /// <summary>
    /// Dead animation
    /// </summary>
    [Header("Dead Animation")]
    public StandardJuice deadExplosion;
    public GameObject deadUpwardParticles;

    /// <summary>
    /// Score Line Effector
    /// </summary>
    [Header("Score Lines")]
    public StandardJuice scoreLineExplosion;

    /// <summary>
    /// Glass
    /// </summary>
    [Header("Glass")]
    public StandardJuice glassExplosion;

    /// <summary>
    /// Gravity Shift
    /// </summary>
    [Header("Gravity Shift")]
    public float gravityShiftTime = 10f;
    /// <summary>
    /// Level time at which Update puts gravity back to its default; RandomGravity sets it.
    /// </summary>
    float normalGravityTime;
    bool shiftedGravity;
    public StandardJuice shiftGravityExplosion;
    public ParticleSystem gravityArrows;

    /// <summary>
    /// Darkness
    /// </summary>
    public float darknessTimeUnit;
    public GameObject darknessMask;
    public Vector2 rBVelocity;
    bool darknessOn;
    /// <summary>
    /// Level time at which Update hides the darkness mask; SetDarknessMask sets it.
    /// </summary>
    float removeDarknessTime;
    [Header("Darkness")]
    public float darknessFreezeTime = 0.175f;
    public StandardJuice darknessExplosion;

    /// <summary>
    /// Teleporting Freeze
    /// </summary>
    [Header("Teleporting Projectile")]
    bool frozenTime = false;
    /// <summary>
    /// Deadline in unscaled time, because scaled time stops while Time.timeScale is zero.
    /// </summary>
    float continueFrozenTime;
    float previousTimeScale;
    public float teleportingFreezeTime = 0.13f;
    public StandardJuice inTeleportingProjectileExplosion;
    public StandardJuice outTeleportingProjectileExplosion;

    /// <summary>
    /// Force Field
    /// </summary>
    [Header("Force Field")]
    public bool isForceFieldActive;
    public bool isSafetyMeasureActive;

    /// <summary>
    /// Speed Zone
    /// </summary>
    [Header("Speed Zones")]
    public ParticleSystem speedZoneParticles;
    bool speedZoneTrailActive;
    float speedZoneTrailStartTime;
    public float speedZoneTrailTime = 2f;

    /// <summary>
    /// De Bouncer
    /// </summary>
    [Header("De Bouncer")]
    public Timer debouncerTimer;
    public PhysicsMaterial2D ballMaterial;
    public PhysicsMaterial2D wallsMaterial;
    public PhysicsMaterial2D noBounceMaterial;
    /// <summary>
    /// SetMaterialsInBallAndWalls writes only indices 0 to 2, so this array needs at least three
    /// colliders.
    /// </summary>
    public BoxCollider2D[] wallsColliders;

    /// <summary>
    /// Juice
    /// </summary>
    [Header("Juice")]
    public ParticleSystem hurtParticles;

    void Awake()
    {
        // Runs before any Start, so other scripts can use Ball.instance and gm from their own
        // Start.
        gm = FindObjectOfType<GameManager>();
        instance = this;
    }

    void Start()
    {
        // Physics2D.gravity is global and outlives the scene, so it is reset here to a leftover
        // shift does not carry into a new level.
        Physics2D.gravity = new Vector2(0f, -9.81f);
        rb = gameObject.GetComponent<Rigidbody2D>();
        initialDrag = rb.drag;
        StartCoroutine(CheckBallDistanceFromCamera());

        // Called without an argument, so the ball and walls start with their normal materials.
        SetMaterialsInBallAndWalls();
    }

    /// <summary>
    /// Check for ball/camera distancing bugs every couple of seconds
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckBallDistanceFromCamera()
    {
        // Unity stops this coroutine when the GameObject is deactivated, which KillBall does, so
        // it cannot kill the ball twice after death.
        while (true)
        {
            yield return new WaitForSeconds(2.2f);

            // This is a 3D distance, so any z offset between the ball and the camera also counts
            // toward the 18-unit limit.
            if ((transform.position - Camera.main.transform.position).magnitude > 18f)
            {
                KillBall();
            }
        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        #region Pattern Interaction Detection

        // Runs before the tag switch, so one trigger can both set the pattern name and be handled
        // by its tag.
        if (col.gameObject.layer == Layers.PatternDisplay)
        {
            // The parent's name is what KillBall later passes to PlayerDead. The trigger object
            // must have a parent.
            currentPatternName = col.gameObject.transform.parent.name;
        }

        #endregion

        switch (col.gameObject.tag)
        {
            case "DeathZone":
                KillBall();
                break;

            case "Coin":
                var rewardCoin = coinHoop.GetPooledInstance<StandardJuice>();
                rewardCoin.transform.position = col.transform.position;

                gm.IncreaseCoinScore(1);
                coinDisplayAnim.SetTrigger("coin");
                var coin = col.GetComponent<PooledObject>();
                // The coin is reparented under its pool before it is returned, so it does not stay
                // attached to the object it was spawned under.
                coin.gameObject.transform.parent = coin.Pool.transform;
                coin.ReturnToPool();
                break;

            case "Reward":
                var coinsReward = GetFallingCoinRewardValue();

                gm.IncreaseCoinScore(coinsReward);
                var rewardExplosion = rewardCoinExplosion.GetPooledInstance<StandardJuice>();
                rewardExplosion.text.text = coinsReward.ToString();
                rewardExplosion.transform.position = transform.position;
                col.gameObject.SetActive(false);
                break;

            case "Heart":
                var heartAnim = col.GetComponent<Animator>();
                heartAnim.SetTrigger("Grabbed");
                gm.IncreaseLives(1);
                AudioSoundManager.instance.Play(AudioId.heart);
                // Disabling the collider stops a second pickup during the three seconds before
                // destruction.
                col.enabled = false;

                col.GetComponent<Fader>().Fade(Fader.FadeStatus.FadeOut, 0f);
                Destroy(col.gameObject, 3f);
                break;

            case "Ticket":
                var ticketAnim = col.GetComponent<Animator>();
                ticketAnim.SetTrigger("Grabbed");
                gm.IncreaseTickets();
                col.enabled = false;
                Destroy(col.gameObject, 3f);
                break;

            case "InGameUnlockSkin":
                var skinAnim = col.GetComponent<Animator>();
                skinAnim.SetTrigger("Grabbed");
                gm.CollectedUnlockSkin();
                col.enabled = false;

                col.GetComponent<Fader>().Fade(Fader.FadeStatus.FadeOut, 0f);
                Destroy(col.gameObject, 3f);
                break;

            case "ScoreLineGlass":
                var scoreLineGlass = col.GetComponent<ScoreLineGlass>();
                // The glass breaks at the top of the ball. circleCol.radius is the collider's
                // local radius, not scaled by the transform.
                scoreLineGlass.ExplodeGlass(new Vector3(transform.position.x, transform.position.y + circleCol.radius, 0f));

                var glassExplosionInstance = glassExplosion.GetPooledInstance<StandardJuice>();
                glassExplosionInstance.transform.position = transform.position + new Vector3(0f, 0.6f, 0f);
                break;

            case "GravityProjectile":
                // The projectile goes back to its pool whether the force field absorbs the hit or
                // gravity shifts.
                col.GetComponent<PooledObject>().ReturnToPool();
                if (isForceFieldActive)
                {
                    DestroyForceField();
                }
                else
                {
                    RandomGravity();
                }
                break;

            case "Item":
                var itemProps = col.gameObject.GetComponent<Item>();

                itemsAndPowerUpsController.GrabedDoubleTapItem(itemProps.doubleTapItem);
                itemProps.anim.SetTrigger("Grabbed");
                itemProps.col.enabled = false;
                Destroy(col.gameObject, 3f);
                break;

            case "PowerUp":
                var powerUpProps = col.gameObject.GetComponent<PowerUp>();

                itemsAndPowerUpsController.ActivatePowerUp(powerUpProps.powerUpType);
                // Both shapes fade the icon. Only the square shape also fades its frame and plays
                // a sound.
                if (powerUpProps.colType == PowerUp.ColliderType.Circle)
                {
                    powerUpProps.anim.SetTrigger("Grabbed");
                    powerUpProps.iconFader.Fade(Fader.FadeStatus.FadeOut, 0f);
                }
                else if (powerUpProps.colType == PowerUp.ColliderType.Square)
                {
                    powerUpProps.anim.SetTrigger("GrabbedSquare");
                    powerUpProps.iconFader.Fade(Fader.FadeStatus.FadeOut, 0f);
                    powerUpProps.squareFader.Fade(Fader.FadeStatus.FadeOut, 0f);

                    powerUpProps.PlaySound();
                }
                powerUpProps.col.enabled = false;
                Destroy(col.gameObject, 3f);
                break;
        }
    }

    private int GetFallingCoinRewardValue()
    {
        // The reward grows with progress. With a remote base of 10 and 2 reached checkpoints, the
        // pickup pays 10 × (2 + 1) = 30 coins.
        return RemoteSettingsManager.instance.baseCoinInGameReward * (FlowSingleton.instance.gameState.reachedCheckpoints + 1);
    }

    /// <summary>
    /// Safety Measure
    /// </summary>
    public void DestroyForceField()
    {
        itemsAndPowerUpsController.DestroyRankedForceFieldAndSetTime();
    }
    public void UseSafetyMeasure()
    {
        itemsAndPowerUpsController.UseSafetyMeasureAndSetTime();
    }

    void RandomGravity()
    {
        // Picks a random unit direction and clamps y to [-0.5, 1], so gravity can point upward but
        // never more than half-strength downward. The vector is not renormalized after clamping.
        // For example, (0.6, -0.8) becomes (0.6, -0.5), with magnitude about 0.78, giving gravity
        // of about 7.66.
        var gravity = Random.insideUnitCircle.normalized;
        gravity.y = Mathf.Clamp(gravity.y, -0.5f, 1f);

        Physics2D.gravity = gravity * 9.81f;
        shiftedGravity = true;
        // Update restores default gravity once level time passes this point, gravityShiftTime
        // seconds from now.
        normalGravityTime = gravityShiftTime + Time.timeSinceLevelLoad;

        var shiftExplosion = shiftGravityExplosion.GetPooledInstance<StandardJuice>();
        // Atan alone returns only -90° to 90°, so 180° is added when x is not positive to recover
        // the full direction. For example, (-0.6, 0.5) gives atan ≈ -39.8°, plus 180 = 140.2°,
        // which is then negated.
        var shiftOriginalTan = Mathf.Atan(gravity.y / gravity.x);
        var shiftOriginalAngle = shiftOriginalTan * Mathf.Rad2Deg;

        float angle;

        if (gravity.x > 0)
        {
            angle = shiftOriginalAngle;
        }
        else
        {
            angle = shiftOriginalAngle + 180f;
        }

        var shiftAngle = -angle;


        // Particle startRotation takes radians, hence the Deg2Rad conversion.
        shiftExplosion.particleSystem.startRotation = shiftAngle * Mathf.Deg2Rad;
        shiftExplosion.transform.position = transform.position;

        var main = gravityArrows.main;
        main.startRotation = shiftAngle * Mathf.Deg2Rad;
        // The arrows' duration matches the gravity shift, so they play for as long as the shift
        // lasts.
        main.duration = gravityShiftTime;
        gravityArrows.Play();

    }

    void KillBall()
    {
        // DeadPlayerAnimation deactivates this GameObject, which could no longer start coroutines,
        // so the death coroutine is run on the GameManager instead.
        DeadPlayerAnimation();
        gm.StartCoroutine(gm.PlayerDead(this.currentPatternName));
    }

    void OnCollisionEnter2D(Collision2D target)
    {
        ballVelocityMagnitude = rb.velocity.magnitude;

        switch (target.gameObject.tag)
        {
            case "Coin":
                // This collision-based coin path uses Instantiate and Destroy, unlike the pooled
                // trigger path.
                Instantiate(coinHoop, target.contacts[0].point, Quaternion.identity);
                coinDisplayAnim.SetTrigger("coin");
                gm.IncreaseCoinScore(1);
                Destroy(target.gameObject);
                break;

            case "Obstacle":
                gm.obstacleCount++;
                break;

            case "Wall":
                GrabWall(target);
                break;

            case "Item":
                var itemProps = target.gameObject.GetComponent<Item>();

                itemsAndPowerUpsController.GrabedDoubleTapItem(itemProps.doubleTapItem);
                itemProps.anim.SetTrigger("Grabbed");
                itemProps.col.enabled = false;
                Destroy(target.gameObject, 3f);
                break;

            case "PowerUp":
                var powerUpProps = target.gameObject.GetComponent<PowerUp>();

                itemsAndPowerUpsController.ActivatePowerUp(powerUpProps.powerUpType);
                if (powerUpProps.colType == PowerUp.ColliderType.Circle)
                {
                    powerUpProps.anim.SetTrigger("Grabbed");
                }
                else if (powerUpProps.colType == PowerUp.ColliderType.Square)
                {
                    powerUpProps.anim.SetTrigger("GrabbedSquare");
                }
                powerUpProps.col.enabled = false;
                Destroy(target.gameObject, 3f);
                break;

            case "GateButton":
                Instantiate(wavesGenerator, target.contacts[0].point, Quaternion.identity);
                break;

            case "EnemyProjectile":
                // An active force field takes the hit in place of the projectile's effect.
                if (isForceFieldActive)
                {
                    DestroyForceField();
                }
                else
                {
                    HandleProjectile(target);
                }
                break;

            case "TeleportingProjectile":
                if (isForceFieldActive)
                {
                    DestroyForceField();
                }
                else
                {
                    TeleportingProjetile();
                }
                break;
        }

        // Runs after the tag handling for any contact whose relative speed is above the threshold,
        // whatever its tag. The spark gets a random z rotation.
        if (target.relativeVelocity.magnitude > minVelocityToSparks)
        {
            var spark = sparks.GetPooledInstance<StandardJuice>();
            spark.transform.position = target.contacts[0].point;
            spark.transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(0, 360));
        }

    }

    /// <summary>
    /// Rerolls a random point until it lies at least 1.8 units from the ball. The point is chosen
    /// from x 0.9–8.3 and a y band 1.2–5.2 below the camera's center. The ball is then moved there
    /// directly, keeping its velocity, with effects at both the old and new positions.
    /// </summary>
    public void TeleportingProjetile()
    {
        ResetForceFieldtime();

        float cameY = Camera.main.transform.position.y;

        Vector3 newPos;
        Vector3 ballPos = transform.position;
        do
        {
            float posX = Random.Range(0.9f, 8.3f);
            float posY = Random.Range(cameY - 5.2f, cameY - 1.2f);
            newPos = new Vector3(posX, posY, transform.position.z);

        } while ((newPos - ballPos).magnitude < 1.8f);

        var teleFreezeInExplosion = inTeleportingProjectileExplosion.GetPooledInstance<StandardJuice>();
        teleFreezeInExplosion.transform.position = transform.position;


        var teleFreezeOutExplosion = outTeleportingProjectileExplosion.GetPooledInstance<StandardJuice>();
        teleFreezeOutExplosion.transform.position = newPos;

        transform.position = newPos;

    }

    /// <summary>
    /// Does nothing unless the controller reports that the force field can be used.
    /// </summary>
    private void ResetForceFieldtime()
    {
        if (!itemsAndPowerUpsController.canUseForceField)
        {
            return;
        }

        itemsAndPowerUpsController.DestroyRankedForceFieldAndSetTime();
    }

    void HandleProjectile(Collision2D target)
    {
        ResetForceFieldtime();

        hurtParticles.Play();
        shakeManager.Shake(target.relativeVelocity.magnitude, ShakeOrigin.GunProjectile);

        // 2. Check what kind of projectile it is
        EnemyProjectile projectile = target.gameObject.GetComponent<EnemyProjectile>();

        // The checks run in priority order and only the first match applies, so a freezing
        // projectile that also has electricity only freezes.
        if (projectile)
        {
            if (projectile.freeze)
            {
                TakeDamage(projectile.damage);
                Freeze(projectile.freezeTime);
            }
            else if (projectile.electricity > 0f)
            {
                Vector2 newVelocity = rb.velocity;
                // Each axis uses its own random value. With electricity 2 and both random values
                // 0.5, x grows by 1 and y drops by 3.
                newVelocity.x += Random.value * projectile.electricity;
                newVelocity.y -= Random.value * projectile.electricity * 3;
                rb.velocity = newVelocity;
            }
            else if (projectile.darkness > 0)
            {
                SetDarknessMask(projectile.darkness);
            }
            else if (projectile.debounceness > 0)
            {
                ApplyDebounce(true);
            }
        }
    }

    /// <summary>
    /// Raises drag to slow the ball and restarts the unfreeze coroutine, so the latest call's
    /// duration wins and an earlier pending unfreeze is cancelled.
    /// </summary>
    public void Freeze(float freezeTime)
    {
        rb.drag = 13f;
        freezeSprite.SetActive(true);

        if (freezeCoroutine != null)
        {
            StopCoroutine(freezeCoroutine);
        }
        freezeCoroutine = StartCoroutine(StartFreeze(freezeTime));
    }

    /// <summary>
    /// Making the body kinematic and disabling the collider stops physics and contacts while Update
    /// pins the ball to the checkpoint.
    /// </summary>
    internal void CheckpointReached(Transform checkpointTransform)
    {
        followCheckpointTransform = checkpointTransform;
        rb.isKinematic = true;
        circleCol.enabled = false;
        followCheckpoint = true;
    }

    internal void ComeBackAfterVideo()
    {
        rb.isKinematic = false;
        circleCol.enabled = true;
        followCheckpoint = false;
    }

    /// <summary>
    /// Waits 1.7 seconds, then toggles the camera's movement through the GameManager's camera
    /// script.
    /// </summary>
    IEnumerator ContinueCameraMovement()
    {
        yield return new WaitForSeconds(1.7f);
        gm.cameraScript.ToggleCameraMovement();
    }

	private void GrabWall(Collision2D target)
	{
		// Wall grabbing is off unless the grabWalls flag is set; walls then behave as normal
		// colliders.
		if (grabWalls == false) {
			return;
		}


		// Stopping the ball before attaching the joint keeps it from tugging against the wall.
		rb.velocity = new Vector3 (0f, 0f, 0f);

        if (grabWallsJoint == null)
        {
            grabWallsJoint = gameObject.AddComponent<FixedJoint2D>();
        }
        else
        {
            grabWallsJoint.enabled = true;
        }

        grabWallsJoint.connectedBody = target.rigidbody;
        grabWallsJoint.breakForce = grabWallsBreakForce;
	}

    void TakeDamage(int damage)
    {
        // Only lowers GameManager.playerHealth; any reaction to zero health happens outside this
        // method.
        gm.playerHealth -= damage;
    }

    IEnumerator StartFreeze(float freezeTime)
    {
        yield return new WaitForSeconds(freezeTime);
        // Drag returns to a fixed 3 when the freeze ends.
        rb.drag = 3f;
        freezeSprite.SetActive(false);
    }

    void Update()
    {
        if (followCheckpoint)
        {
            transform.position = followCheckpointTransform.position;
        }

        if (shiftedGravity && normalGravityTime < Time.timeSinceLevelLoad)
        {
            shiftedGravity = false;
            Physics2D.gravity = new Vector2(0f, -9.81f);
        }

        if (darknessOn && removeDarknessTime < Time.timeSinceLevelLoad)
        {
            darknessOn = false;
            darknessMask.SetActive(false);
        }

        // Restores the time scale saved by FreezeTime once real time passes the deadline.
        if (frozenTime && Time.unscaledTime > continueFrozenTime)
        {
            Time.timeScale = previousTimeScale;
            frozenTime = false;
        }

        if (speedZoneTrailActive && Time.timeSinceLevelLoad > speedZoneTrailTime + speedZoneTrailStartTime)
        {
            EndSpeedZone();
        }

        if (debouncerTimer.CheckTimer())
        {
            ApplyDebounce(false);
        }

    }

    /// <summary>
    /// true swaps the ball and walls to the no-bounce material and calls the timer's SetTime(0f).
    /// false restores the normal materials and deactivates the timer.
    /// </summary>
    public void ApplyDebounce(bool activate)
    {
        if (activate)
        {
            SetMaterialsInBallAndWalls(noBounceMaterial);
            debouncerTimer.SetTime(0f);
        }
        else
        {
            SetMaterialsInBallAndWalls();
            debouncerTimer.SetActive(false);
        }
    }

    public void SetDarknessMask(int timeUnits)
    {
        darknessOn = true;
        darknessMask.SetActive(true);
        // The duration scales with the projectile's units. For example, 3 units × 0.5 s per unit
        // clears the mask 1.5 s from now.
        removeDarknessTime = Time.timeSinceLevelLoad + (timeUnits * darknessTimeUnit);

        var darknessExplosionInstance = darknessExplosion.GetPooledInstance<StandardJuice>();
        darknessExplosionInstance.transform.position = transform.position;
    }

    public void FixedUpdate()
    {
        if (rb.velocity.x > maxVelocity)
        {
            rb.velocity = new Vector2(maxVelocity, rb.velocity.y);
        }

        if (rb.velocity.y > maxVelocity)
        {
            rb.velocity = new Vector2(rb.velocity.x, maxVelocity);
        }

        // Public copy of the clamped velocity, refreshed every physics step.
        rBVelocity = rb.velocity;
    }

    public void DeadPlayerAnimation()
    {
        ShakeManager.instance.Shake(ShakeOrigin.DeadPlayer);
        deadUpwardParticles.SetActive(true);

        // Darkness is cleared here because, once the object is deactivated, Update can no longer
        // time it out.
        if (darknessOn)
        {
            darknessOn = false;
            darknessMask.SetActive(false);
        }

        var explosion = deadExplosion.GetPooledInstance<StandardJuice>();
        explosion.transform.position = transform.position;

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops time by setting Time.timeScale to zero and saves the previous scale. Update restores
    /// it after `time` real seconds.
    /// </summary>
    public void FreezeTime(float time)
    {
        continueFrozenTime = Time.unscaledTime + time;
        frozenTime = true;
        previousTimeScale = Time.timeScale;
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Update ends the speed zone after speedZoneTrailTime seconds. Calling this again restarts
    /// that window.
    /// </summary>
    public void DoSpeedZone()
    {
        speedZoneTrailStartTime = Time.timeSinceLevelLoad;
        speedZoneTrailActive = true;
        speedZoneParticles.Play();
    }

    public void EndSpeedZone()
    {
        speedZoneTrailActive = false;
        speedZoneParticles.Stop();
    }

    /// <summary>
    /// The parameter shadows the field of the same name. null restores the normal materials, and
    /// any other material is applied to the three walls and the ball.
    /// </summary>
    void SetMaterialsInBallAndWalls(PhysicsMaterial2D noBounceMaterial = null)
    {
        // on debounce material false
        if (noBounceMaterial == null)
        {
            for (int i = 0; i < 3; i++)
            {
                wallsColliders[i].sharedMaterial = wallsMaterial;
            }
            circleCol.sharedMaterial = ballMaterial;
        }
        else
        {
            // on debounce material true
            for (int i = 0; i < 3; i++)
            {
                wallsColliders[i].sharedMaterial = noBounceMaterial;
            }
            circleCol.sharedMaterial = noBounceMaterial;
        }
    }


}
