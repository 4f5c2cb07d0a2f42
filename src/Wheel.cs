/*
 * Throwable wheel hazard, moved either by physics impulses or by an eased kinematic glide, and
 * turned by eased rotations driven from Update. ThrowSelf aims an impulse at a target and leads
 * the ball by its velocity. ThrowSelfKinematic and Rotate only record start state, which Update
 * then interpolates over kThrowDuration or rotationDuration. Hitting the Player pushes the ball
 * away, harder while useThrowForce is set; other collisions spawn a missed-hit effect.
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public enum RotationState
    {
        CW,
        CCW,
        None
    }

    [Header("Rigidbody")]
    public float maxVelocity;
    public bool useThrowForce;
    public StandardJuice throwExp;
    public StandardJuice exp;
    public float minThrowMag;
    public float maxThrowMag;
    [Header("Throw")]
    public float throwForce = 30.0f;
    DeathWheel deathWheelBoss;
    
    public float throwTorque = 30.0f;
    public float forceLittle = 10.0f;
    public float forceBig = 10.0f;
    public float ballPredictionFactor = 1.0f;
    [Header("Rotation")]
    public float rotationDuration = .5f;
    [Header("References")]
    public Rigidbody2D rb;
    public StandardJuice predictionTarget;
    public StandardJuice missedExplosion;
    public ParticleSystem ps;
    Quaternion targetRotation;
    RotationState rotationState = RotationState.None;
    Quaternion startRotation;
    float startRotationTime;
    public Easing.EaseMode rotationEase;
    [Header("Kinematic Throw")]
    public Easing.EaseMode kThrowMode;
    public float kThrowDuration;
    float startKThrowTime;
    Vector3 startKThrowPosition;
    Vector3 kThrowTarget;
    bool kThrowing;

    // Use this for initialization
    void Start()
    {
        deathWheelBoss = FindObjectOfType<DeathWheel>();  
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (kThrowing)
            ThrowingKinematic();

        HandleRotation();
    }

    void HandleRotation()
    {
        if (rotationState == RotationState.None)
            return;

        if (Time.timeSinceLevelLoad < startRotationTime + rotationDuration)
        {
            // The ease fraction is elapsed / rotationDuration; 0.25 s into a 0.5 s turn passes
            // 0.5.
            transform.rotation = Easing.Lerp(rotationEase, startRotation, targetRotation, (Time.timeSinceLevelLoad - startRotationTime) / rotationDuration);
        } else
            rotationState = RotationState.None;
    }

    private void FixedUpdate()
    {
        // Each axis is clamped separately, so diagonal speed can reach maxVelocity times the
        // square root of 2.
        if (Mathf.Abs(rb.velocity.x) > maxVelocity || Mathf.Abs(rb.velocity.y) > maxVelocity)
        {
            rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, -maxVelocity, maxVelocity),
                                        Mathf.Clamp(rb.velocity.y, -maxVelocity, maxVelocity));
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            Ball.instance.rb.AddForce((Ball.instance.transform.position - transform.position).normalized * (useThrowForce ? forceBig : forceLittle), ForceMode2D.Impulse);
            ShakeManager.instance.Shake(ShakeOrigin.Mine);
            if (useThrowForce)
            {
                StandardJuice juice = throwExp.GetPooledInstance<StandardJuice>();
                juice.transform.position = collision.contacts[0].point;
            }
            else
            {
                StandardJuice juice = exp.GetPooledInstance<StandardJuice>();
                juice.transform.position = collision.contacts[0].point;
            }
            // The bigger push and throw effect apply to one Player hit; later hits use forceLittle
            // until useThrowForce is set again.
            useThrowForce = false;
        }
        else
        {
            StandardJuice juice = missedExplosion.GetPooledInstance<StandardJuice>();
            juice.transform.position = collision.contacts[0].point;
            ShakeManager.instance.Shake(ShakeOrigin.BottomBar);
        }
    }

    public void ThrowSelf(Vector3 target, bool targetIsBall)
    {
        Vector2 ballVelocity = Ball.instance.rb.velocity * ballPredictionFactor;

        // When aiming at the ball, the target leads it by its velocity times ballPredictionFactor:
        // velocity (2, 0) with factor 0.5 moves the target 1 unit right.
        Vector3 adaptedTarget = target;
        if (targetIsBall)
            adaptedTarget += new Vector3(ballVelocity.x, ballVelocity.y, 0f);

        StandardJuice juice = predictionTarget.GetPooledInstance<StandardJuice>();
        juice.transform.position = adaptedTarget;

        Vector2 vec = adaptedTarget - transform.position;
        // Impulse is throwForce times the distance clamped to minThrowMag..maxThrowMag, so nearer
        // targets get weaker throws, down to the minimum.
        Vector2 finalVec = vec.normalized * throwForce * Mathf.Clamp(vec.magnitude, minThrowMag, maxThrowMag);

        rb.AddForce(finalVec, ForceMode2D.Impulse);
        // The spin sign is random, with each direction about equally likely.
        rb.AddTorque(Random.value > 0.5f ? -throwTorque : throwTorque, ForceMode2D.Impulse);
        ps.Play();
    }

    public void ThrowSelfKinematic(Vector3 target)
    {
        startKThrowTime = Time.timeSinceLevelLoad;
        startKThrowPosition = transform.position;
        kThrowTarget = target;

        kThrowing = true;
    }

    void ThrowingKinematic()
    {
        float elapsed = Time.timeSinceLevelLoad - startKThrowTime;
        // The position is eased along a straight line; the flag clears only after a frame whose
        // elapsed time passes kThrowDuration.
        transform.position = Easing.Lerp(kThrowMode, startKThrowPosition, kThrowTarget, elapsed / kThrowDuration);

        if (elapsed > kThrowDuration)
            kThrowing = false;
    }

    public void Rotate(RotationState state, float degrees)
    {
        // The target is relative to the current rotation, so a turn started mid-turn adds to
        // wherever the wheel is now. None leaves targetRotation unchanged and stops the animation.
        startRotation = transform.rotation;
        startRotationTime = Time.timeSinceLevelLoad;

        rotationState = state;
        switch (state)
        {
            case RotationState.CCW:
                // Positive z degrees turn counterclockwise in Unity's 2D view, hence the negated
                // angle for CW.
                targetRotation = transform.rotation * Quaternion.Euler(0f, 0f, degrees);
                break;

            case RotationState.CW:
                targetRotation = transform.rotation * Quaternion.Euler(0f, 0f, -degrees);
                break;

            default:
                break;
        }
    }

}
