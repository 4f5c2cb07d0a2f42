/*
 * Turns touch input into impulses on the ball. While the player has control and the game is not
 * paused, Update watches the first touch: when it begins, its position and time are recorded and
 * the wall grip is released; when it ends, DoSwipeOrTap runs. Short moves count as taps and are
 * passed to ItemsAndPowerUpsController. Longer moves push the ball along the swipe direction, with
 * strength taken from either a quadratic curve or a stepped table over thresholds f0–f5. A
 * returnedFromPause flag makes the first release after a pause do nothing. The mouse raycast
 * methods push the ball only when a click lands within its radius.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallInput : MonoBehaviour
{
    public enum InputMode
    {
        Tap,
        Accelerometer,
        Swipe
    }

    Ball ball;
	public GameManager gm;
	Rigidbody2D rb;
    public ItemsAndPowerUpsController tapSkills;
    public InputMode inputMode;
    Vector3 initialInputPosition;
    Vector3 finalInputPosition;
    float initalInputTime;
    float finalInputTime;
    public float swipeForce;
    /// <summary>
    /// When set, the next touch release is ignored. This keeps the touch that closes a pause from
    /// also swiping the ball.
    /// </summary>
    bool returnedFromPause;

    /// <summary>
    /// Swipe Distance Thresholds
    /// </summary>
    public float f0, f1, f2, f3, f4, f5;

    LineRenderer lineRenderer;
    public GameObject lineRendererGOPrefab;
    GameObject lineRendererGO;
    int lineVertices;
    bool tapping;
    float lastTap;
    public float tapWindow;
    Vector3 tapPosition;

    /// <summary>
    /// Chooses between the quadratic force curve (true) and the stepped f0–f5 table (false).
    /// </summary>
    public bool computeForce = true;
    public float computedSwipeForce = 25f;
    public float minComputedSwipeForce = 1.56f;
    public float computedForceA = 1.33f;
    public float computedForceB = 2.31f;
    public float computedForceC = 0.37f;
    public float minForceTreshold = 0.28f;

    void Start()
    {
        ball = gameObject.GetComponent<Ball>();
        gm = ball.gm;
        rb = gameObject.GetComponent<Rigidbody2D>();
        tapSkills.GetComponent<ItemsAndPowerUpsController>();
    }

    void OnDisable()
    {
        // Carries the pause state across disabling, so a release after re-enabling can still be
        // ignored.
        returnedFromPause = gm.pause;
    }

    void Update()
    {
        if (!gm.playerHascontrol)
        {
            return;
        }

        // The flag stays set until no finger is down after unpausing. A touch that was active at
        // unpause therefore has its release swallowed by DoSwipeOrTap.
        if (gm.pause)
        {
            returnedFromPause = true;
        }
        if (!gm.pause && returnedFromPause && Input.touchCount == 0)
        {
            returnedFromPause = false;
        }

        if (gm.playerHascontrol && !gm.pause)
        {
            CheckSwipeInput();
        }
    }

    void CheckSwipeInput()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read, so additional fingers are ignored.
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                initialInputPosition = touch.position;
                // Releasing the wall grip at touch start lets the swipe impulse move the ball.
                DisableGrabWallsJoint();
                initalInputTime = Time.time;
            }
            if (touch.phase == TouchPhase.Ended)
            {
                finalInputPosition = touch.position;
                finalInputTime = Time.time;

                DoSwipeOrTap();
            }
        }

    }


    void DisableGrabWallsJoint()
    {
        if (ball.grabWalls && ball.grabWallsJoint)
        {
            ball.grabWallsJoint.enabled = false;
        }
    }

    void InitializeLineRenderer()
    {
        lineRendererGO = Instantiate(lineRendererGOPrefab);
        lineRenderer = lineRendererGO.GetComponent<LineRenderer>();
        // The line starts empty; RenderLine appends one vertex per call.
        lineRenderer.SetVertexCount(0);
    }

    void RenderLine(Vector3 position)
    {
        lineRenderer.SetVertexCount(lineVertices + 1);

        Vector3 pos = new Vector3(position.x, position.y, 0f);
        // The screen point is converted at z 0 and then pushed 10 units forward on z.
        lineRenderer.SetPosition(lineVertices, Camera.main.ScreenToWorldPoint(pos) + new Vector3(0f, 0f, 10f));
        lineVertices++;
    }

    void DoSwipeOrTap()
    {
        if (returnedFromPause)
        {
            returnedFromPause = false;
            return;
        }
        Vector3 swipeDirection = finalInputPosition - initialInputPosition;

        // Each axis is divided by the screen size and weighted: x by 0.9 and y by 1.6. On a
        // 1080×1920 screen, a 480-pixel upward swipe gives y = 480 × 1.6 / 1920 = 0.4, so the
        // distance is 0.4.
        Vector3 initialInputPositionViewport = new Vector2(
                                                   initialInputPosition.x * 0.9f / Camera.main.pixelWidth,
                                                   initialInputPosition.y * 1.6f / Camera.main.pixelHeight
                                                   );
        Vector3 finalInputPositionViewport = new Vector2(
                                                 finalInputPosition.x * 0.9f / Camera.main.pixelWidth,
                                                 finalInputPosition.y * 1.6f / Camera.main.pixelHeight
                                                 );
        float swipeDistance = (finalInputPositionViewport - initialInputPositionViewport).magnitude;

        float swipeTime = finalInputTime - initalInputTime;
        float swipeSpeed = swipeDistance / swipeTime;

        // Before the game starts, a swipe longer than f0 starts it. The same swipe then continues
        // below and can also push the ball.
        if (!gm.isGameStarted && swipeDistance > f0)
        {
            gm.SwipeToStart();
        }

        if (computeForce)
        {
            // TAP
            if (swipeDistance <= f0 && gm.isGameStarted)
            {
                Tap(finalInputPosition);
            }
            else
            {
                // waiting after video
                if (gm.waitingAfterVideo && gm.isGameStarted && gm.playerHascontrol)
                {
                    gm.waitingAfterVideo = false;
                    CameraMovement.instance.TS_LetCameraGoAfterStop();
                    GameManager.instance.DisableVideoCheckpointEffector();
                }

                // Get the swipe distance and apply a curve to it
                float swipeForceFromFunction = computedForceC + computedForceB * swipeDistance + computedForceA * swipeDistance * swipeDistance;

                float finalForce = swipeForceFromFunction * computedSwipeForce;

                if (finalForce < minComputedSwipeForce)
                {
                    finalForce = minComputedSwipeForce;
                }

                // The impulse is applied at the ball's own position, so it adds no spin.
                rb.AddForceAtPosition(swipeDirection.normalized * finalForce, transform.position, ForceMode2D.Impulse);
            }


        }
        else
        {
            // Each band is (lower, upper] and multiplies swipeForce by a step from 1 to 3.5.
            if (swipeDistance <= f0 && gm.isGameStarted)
            {
                Tap(finalInputPosition);
            }

            else if (swipeDistance > f0 && swipeDistance <= f1)
            {
                rb.AddForceAtPosition(swipeDirection.normalized * swipeForce, transform.position, ForceMode2D.Impulse);
            }

            else if (swipeDistance > f1 && swipeDistance <= f2)
            {
                rb.AddForceAtPosition(swipeDirection.normalized * 1.5f * swipeForce, transform.position, ForceMode2D.Impulse);
            }

            else if (swipeDistance > f2 && swipeDistance <= f3)
            {
                rb.AddForceAtPosition(swipeDirection.normalized * 2f * swipeForce, transform.position, ForceMode2D.Impulse);
            }

            else if (swipeDistance > f3 && swipeDistance <= f4)
            {
                rb.AddForceAtPosition(swipeDirection.normalized * 2.5f * swipeForce, transform.position, ForceMode2D.Impulse);
            }

            else if (swipeDistance > f4 && swipeDistance <= f5)
            {
                rb.AddForceAtPosition(swipeDirection.normalized * 3f * swipeForce, transform.position, ForceMode2D.Impulse);
            }

            else if (swipeDistance > f5)
            {
                rb.AddForceAtPosition(swipeDirection.normalized * 3.5f * swipeForce, transform.position, ForceMode2D.Impulse);
            }
        }
    }

    /// <summary>
    /// When a UI button press is flagged, this tap only clears the flag, so pressing a button does
    /// not also use an item.
    /// </summary>
    void Tap(Vector3 pos)
    {
        if (tapSkills.buttonPressed)
        {
            tapSkills.buttonPressed = false;
            return;
        }

        SingleTap();
    }

    void SingleTap()
    {
        tapSkills.InputUseItem(finalInputPosition);
    }

    void DoubleTap()
    {
        // Clears the tapping state so CheckTappingTimes does not also fire a single tap.
        tapping = false;
        lastTap = 0f;

        print("Double Tap");
        tapSkills.InputUseItem(finalInputPosition);
    }

    void CheckTappingTimes()
    {
        if (tapping && Time.time > lastTap + tapWindow)
        {
            SingleTap();
        }
    }


    /// <summary>
    /// Uses a 3D Physics raycast, so only 3D colliders can be hit. The click must fall inside a
    /// square of side twice ball.radius around the ball. The impulse points from the click toward
    /// the ball's center, pushing the ball away from the click.
    /// </summary>
    void CheckTapInput()
    {
        if (Input.GetMouseButtonDown(0) && !ball.settingsController.pause && gm.isPlayerAlive && CameraMovement.isLevelStartedAndRunning)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                Vector2 ballPos = new Vector2(transform.position.x, transform.position.y);
                Vector2 tapPos = new Vector2(hit.point.x, hit.point.y);

                if (Mathf.Abs(hit.point.x - transform.position.x) <= ball.radius)
                {
                    if (Mathf.Abs(hit.point.y - transform.position.y) <= ball.radius)
                    {
                        rb.AddForceAtPosition((ballPos - tapPos).normalized * ball.force, tapPos, ForceMode2D.Impulse);
                        Instantiate(ball.playerHoop, hit.point, Quaternion.identity);
                    }
                }
            }
        }
    }

    void CheckInputAcceler()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                Vector2 tapPos = new Vector2(hit.point.x, hit.point.y);

                var acceleration = Input.acceleration;
                float xAcceleration = acceleration.x;

                if (Mathf.Abs(hit.point.x - transform.position.x) <= ball.radius)
                {
                    if (Mathf.Abs(hit.point.y - transform.position.y) <= ball.radius)
                    {
                        // Direction comes from sideways tilt, with the rest going upward. For
                        // example, x = 0.3 gives (0.3, 0.7) before normalizing, then scaled by
                        // ball.force.
                        rb.AddForceAtPosition(new Vector2(xAcceleration, (1f - Mathf.Abs(xAcceleration))).normalized * ball.force, tapPos, ForceMode2D.Impulse);
                    }
                }
            }
        }
    }


}
