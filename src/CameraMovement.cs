/*
 * Scrolls the camera upward while the level is running, the player is alive and the game is not
 * paused. It speeds up toward a maximum, or slows to a stop once stopped. A static instance and a
 * static cameraYPos, kept at a fixed offset below the camera, are published every frame. The stop
 * and release calls change stopCamera and speed, which MoveCamera reads on the next frame.
 */
using UnityEngine;


public class CameraMovement : MonoBehaviour
{
    #region Variables
    public static CameraMovement instance = null;
    #endregion

    #region
    GameManager gm;
    public static bool isLevelStartedAndRunning = false;
    #endregion
    #region Variables
    public static float cameraYPos;

    public bool stopCamera = false;

    public float speed = 1f;

    public float acceleration = 0.2f;

    public float stopAcceleration = 0.6f;

    /// <summary>
    /// Starting from a speed of 1 and gaining 0.2 per second, the camera reaches 3.2 after 11
    /// seconds.
    /// </summary>
    public float maxSpeed = 3.2f;

    public float poolReferenceOffset = 15;
    #endregion

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        gm = FindObjectOfType<GameManager>();
    }

    //Called once per frame
    void Update()
    {
        if (isLevelStartedAndRunning && gm.isPlayerAlive && !gm.pause)
        {
            MoveCamera(); //Start moving camera vertically
        }

        // The S and F keys call the same stop and release as the stop-camera item.
        if (Input.GetKeyDown(KeyCode.S))
        {
            TS_StopCamera();
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            TS_LetCameraGoAfterStop();
        }

        // This is updated even when the camera is not moving.
        cameraYPos = transform.position.y - poolReferenceOffset;
    }

    public void ToggleCameraMovement()
    {
        stopCamera = !stopCamera;
        speed = (stopCamera) ? speed - 1.2f : 1f;
    }

    /// <summary>
    /// Cuts the speed by 1.2 at once, and MoveCamera then removes 0.6 per second: from 3.2 the
    /// speed falls to 2.0 and reaches 0 after about 3.3 seconds.
    /// </summary>
    public void TS_StopCamera()
    {
        stopCamera = true;
        speed -= 1.2f;
    }
    public void TS_LetCameraGoAfterStop()
    {
        
        stopCamera = false;
        speed = 1f;
    }

    //Move screen vertically
    void MoveCamera()
    {
        // Time.deltaTime follows Time.timeScale, so slow time also slows the scroll.
        var newPos = transform.position;

        //Move on screen
        newPos.y += (speed * Time.deltaTime);

        transform.position = newPos;


        if (!stopCamera)
        {
            speed += acceleration * Time.deltaTime;

            if (speed > maxSpeed)
                speed = maxSpeed;
        }
        else
        {
            speed -= stopAcceleration * Time.deltaTime;

            if (speed <= 0)
                speed = 0;
        }


    }





}
