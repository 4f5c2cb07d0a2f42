/*
 * Opens a gate once every linked button is on. Each frame Update either polls the buttons or, once
 * opening has begun, eases each door sideways over openActionDuration. Opening starts only once:
 * after openGateNow is set, ButtonCheck is no longer called.
 */
using UnityEngine;

public class Gate : MonoBehaviour 
{
    public GateButton[] buttons;

    public Transform[] doors;

    public float openActionDuration;

    public float span;

    public AudioSource source;

    private bool allButtonsOn;

    private bool openGateNow;

    private float startTime;

    private float[] doorsStartPosition;
    
    private float[] spans;



	void Start () 
    {
        allButtonsOn = false;

        doorsStartPosition = new float[doors.Length];

        spans = new float[doors.Length];
	}
	

	void Update () 
    {

        if (openGateNow)
            OpenGate();
        else   
	       ButtonCheck();
	}

    void ButtonCheck()
    {
        // This checks the result from the previous frame before recomputing it, so the gate starts
        // opening the frame after every button is seen as on.
        if (allButtonsOn && !openGateNow)
        {
            source.Play();
            SetGateValuesForOpen();
        }

        allButtonsOn = true;
        // allButtonsOn stays true only if every button is on. With an empty buttons array it stays
        // true, so the gate opens on the next frame.
        for (int i = 0; i < buttons.Length; i++)
        {
            
            if (buttons[i].ButtonOn && allButtonsOn)
                allButtonsOn = true;
            else
                allButtonsOn = false;
        }
    }

    void SetGateValuesForOpen()
    {
        startTime = Time.time;
        openGateNow = true;

        for (int i = 0; i < doors.Length; i++)
        {
            doorsStartPosition[i] = doors[i].position.x;
            spans[i] = span;
            // Doors left of x = 4.5 get a negative span, so the two halves slide apart in opposite
            // directions.
            if (doors[i].position.x < 4.5f)
            {

                spans[i] = -span;
            }
        }
        
    }

    void OpenGate()
    {
        for (int i = 0; i < doors.Length; i++)
        {

            Vector3 pos = doors[i].position;
            // The easing call gets the time since opening began, the door's start x, its signed
            // span and the duration.
            pos.x = Easing.ExpoEaseInOut(Time.time - startTime, doorsStartPosition[i], spans[i], openActionDuration);
            doors[i].position = pos;
        }
    }
}
