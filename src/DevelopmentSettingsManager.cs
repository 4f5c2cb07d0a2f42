/*
 * A developer tuning panel that keeps ball physics, swipe-force input, camera speed, pattern
 * selection, frame rate and physics step in step between PlayerPrefs, the panel text and the live
 * components. On Start, when the development flag allows it, it either loads the saved values and
 * pushes them into Ball, BallInput, CameraMovement, PatternManager and the engine, or, on a first
 * run, captures the components' current values, saves them and marks the store as set. The plus,
 * minus and toggle buttons only change the local fields and the text. Nothing reaches the
 * components or PlayerPrefs until the save or defaults button runs, and closing the panel reloads
 * from PlayerPrefs, dropping unsaved edits.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevelopmentSettingsManager : MonoBehaviour
{
    /// <summary>
    /// These key strings are the names actually stored in PlayerPrefs, so changing any of them
    /// makes previously saved values read back as zero.
    /// </summary>
    public const string SwipeForceKey = "SwipeForce";
    public const string DragKey = "Drag";
    public const string AngularDragKey = "AngularDrag";
    public const string GravityKey = "Gravity";
    public const string CameraSpeedKey = "CameraSpeed";
    public const string InputMethodKey = "InputMethod";
    public const string ComputedSwipeForceKey = "ComputedSwipeForce";
    public const string MinComputedSwipeForceKey = "MinComputedSwipeForce";
    public const string ComputedForceAKey = "ComputedForceA";
    public const string ComputedForceBKey = "ComputedForceB";
    public const string ComputedForceCKey = "ComputedForceC";
    public const string MinForceTresholdKey = "MinForceTreshold";
    public const string PatternCustomArrayKey = "PatternCustomArray";
    public const string InitialHeightKey = "InitialHeight";
    public const string PatternRangeSelectorKey = "PatternRangeSeelctor";
    public const string FrameRateKey = "FrameRate";
    public const string FixedUpdateRateKey = "FuxedUpdateRate";

    // values
    public float swipeForce;
    public float drag;
    public float angularDrag;
    public float gravity;
    public float cameraSpeed;
    public int inputMethod;
    /// <summary>
    /// Private flag kept in step with inputMethod (true is 1, false is 0); SavePlayerPrefs writes
    /// the InputMethod key from this flag, not from inputMethod.
    /// </summary>
    private bool computeForce;
        public float computedSwipeForce;
        public float minComputedSwipeForce;
        public float computedForceA;
        public float computedForceB;
        public float computedForceC;
        public float minForceTreshold;
        public bool patternCustomArray;
        public int initialHeight;
        public int patternRangeSelector;
    public int frameRate;
    public float fixedUpdateRate;

    /// <summary>
    /// Written as 1 only by GetSettingsFromControllers, after the first capture has been saved.
    /// </summary>
    public const string AreValuesSetKey = "AreValuesSet";


    // references
    [Header("References")]
    public Ball ball;
    public BallInput ballInput;
    public CameraMovement cameraMovement;

    // UI input field
    public Text swipeForceText;
    public Text dragText;
    public Text angularDragText;
    public Text gravityText;
    public Text cameraSpeedText;
    public Text inputMethodText;
    public Text computedSwipeForceText;
    public Text minComputedSwipeForceText;
    public Text computedForceAText;
    public Text computedForceBText;
    public Text computedForceCText;
    public Text minForcetresholdText;
    public Text patternCustomArrayText;
    public Text initialHeightText;
    public Text patternRangeSelectorText;
    public Text frameRateText;
    public Text fixedUpdateRateText;
    public Text visualQualityText;
    /// <summary>
    /// Makes ApplySettingsOnStart read PlayerPrefs once per component lifetime;
    /// ClosePlayerPrefsPanel reloads without checking it.
    /// </summary>
    private bool settingsFromPlayerPrefsLoaded;

    // panel
    public GameObject panel;

    public GameObject panel2;

    public PatternManager pm;

    public GameManager gm;

    void Start()
    {
        // With the flag off, nothing is loaded or pushed and the text fields are not refreshed, so
        // the fields keep their inspector values.
        if (!DevelopmentControl.instance.usePlayerPrefsSettings) { return; }

        // GetInt returns 0 for a missing key, so a fresh install takes the else branch and
        // captures the current component values.
        if (PlayerPrefs.GetInt(AreValuesSetKey) > 0)
        {
            ApplySettingsOnStart();
        }
        else
        {
            GetSettingsFromControllers();
        }
    }
    /// <summary>
    /// Loads the stored values (once), pushes them into the components, then refreshes the text.
    /// </summary>
    void ApplySettingsOnStart()
    {
        if (!settingsFromPlayerPrefsLoaded)
        {
            LoadPlayerPrefs();
            settingsFromPlayerPrefsLoaded = true;
        }
        SetValuesInControllers();

        UpdateDisplay();
    }
     /// <summary>
     /// The only method that writes the fields into the components and engine settings; it is
     /// called from ApplySettingsOnStart, SetDefaultsButton and SavePlayerPrefsButton.
     /// </summary>
     void SetValuesInControllers()
    {
        ballInput.swipeForce = swipeForce;
        ball.rb.drag = drag;
        ball.rb.angularDrag = angularDrag;
        ball.rb.gravityScale = gravity;
        cameraMovement.maxSpeed = cameraSpeed;

        ballInput.computeForce = computeForce;
        ballInput.computedSwipeForce = computedSwipeForce;
        ballInput.minComputedSwipeForce = minComputedSwipeForce;
        ballInput.computedForceA = computedForceA;
        ballInput.computedForceB = computedForceB;
        ballInput.computedForceC = computedForceC;
        ballInput.minForceTreshold = minForceTreshold;
        pm.useCustomPatternDataArray = patternCustomArray;
        // Initial height is pushed to DevelopmentControl, while GetSettingsFromControllers reads
        // it from GameManager.height.
        DevelopmentControl.instance.fakeStartingHeight = initialHeight;
        pm.patternSelectorRange = patternRangeSelector;
        Application.targetFrameRate = frameRate;
        // Sets the physics step globally; 0.02 seconds gives 50 fixed updates per second.
        Time.fixedDeltaTime = fixedUpdateRate;
    }
    void LoadPlayerPrefs()
    {
        swipeForce = PlayerPrefs.GetFloat(SwipeForceKey);
        drag = PlayerPrefs.GetFloat(DragKey);
        angularDrag = PlayerPrefs.GetFloat(AngularDragKey);
        gravity = PlayerPrefs.GetFloat(GravityKey);
        cameraSpeed = PlayerPrefs.GetFloat(CameraSpeedKey);

        // input method setting to bool

        inputMethod = PlayerPrefs.GetInt(InputMethodKey);

        // Any positive stored value selects the computed force; 0 selects the ranged one.
        computeForce = inputMethod > 0;

        computedSwipeForce = PlayerPrefs.GetFloat(ComputedSwipeForceKey);
        minComputedSwipeForce = PlayerPrefs.GetFloat(MinComputedSwipeForceKey);
        computedForceA = PlayerPrefs.GetFloat(ComputedForceAKey);
        computedForceB = PlayerPrefs.GetFloat(ComputedForceBKey);
        computedForceC = PlayerPrefs.GetFloat(ComputedForceCKey);
        minForceTreshold = PlayerPrefs.GetFloat(MinForceTresholdKey);
        patternCustomArray = PlayerPrefs.GetInt(PatternCustomArrayKey) > 0;

        // set fake init height before ajusting on GameManager
        initialHeight = PlayerPrefs.GetInt(InitialHeightKey);
        patternRangeSelector = PlayerPrefs.GetInt(PatternRangeSelectorKey);

        frameRate = PlayerPrefs.GetInt(FrameRateKey);
        fixedUpdateRate = PlayerPrefs.GetFloat(FixedUpdateRateKey);
    }


    /// <summary>
    /// Reloading from PlayerPrefs discards unsaved edits; the components need no reset because the
    /// edits never reached them.
    /// </summary>
    public void ClosePlayerPrefsPanel()
    {
        // reset values
        LoadPlayerPrefs();

        // update values
        UpdateDisplay();

        // close
        panel.SetActive(false);
    }
    public void ShowPanel2()
    {
        panel2.SetActive(true);
    }
    public void HidePanel2()
    {
        panel2.SetActive(false);
    }
    public void OpenSttingsPanel()
    {
        panel.SetActive(true);
    }

    // set default vallues and save to PlayerPrefs
    public void SetDefaultsButton()
    {

        // set default values
        swipeForce = 25;
        drag = 3;
        angularDrag = 0.08f;
        gravity = 2;
        cameraSpeed = 3.2f;
        inputMethod = 1;
        computeForce = true;
        computedSwipeForce = 25;
        minComputedSwipeForce = 11.56f;
        computedForceA = 1.33f;
        computedForceB = 2.31f;
        computedForceC = 0.37f;
        minForceTreshold = 0.28f;
        patternCustomArray = false;
        initialHeight = 0;
        patternRangeSelector = 6; // very easy
        frameRate = 60;
        fixedUpdateRate = 0.02f;

        SetValuesInControllers();

        // save to player prefs
        SavePlayerPrefs();

        UpdateDisplay();
    }
    /// <summary>
    /// First-run capture: it takes the live values as the baseline, saves them and sets the marker
    /// so later starts load instead of capturing.
    /// </summary>
    void GetSettingsFromControllers()
    {
        swipeForce = ballInput.swipeForce;
        drag = ball.rb.drag;
        angularDrag = ball.rb.angularDrag;
        gravity = ball.rb.gravityScale;
        cameraSpeed = cameraMovement.maxSpeed;
        computeForce = ballInput.computeForce;

        // used only when new game (externally) to sabe current values
        inputMethod = computeForce ? 1 : 0;

        computedSwipeForce = ballInput.computedSwipeForce;
        minComputedSwipeForce = ballInput.minComputedSwipeForce;
        computedForceA = ballInput.computedForceA;
        computedForceB = ballInput.computedForceB;
        computedForceC = ballInput.computedForceC;
        minForceTreshold = ballInput.minForceTreshold;
        patternCustomArray = pm.useCustomPatternDataArray;
        initialHeight = gm.height;

        patternRangeSelector = pm.patternSelectorRange;

        frameRate = Application.targetFrameRate;
        fixedUpdateRate = Time.fixedDeltaTime;
        // save
        SavePlayerPrefs();

        // The marker is written after the values, so a later Start only takes the load branch once
        // a full set has been saved.
        PlayerPrefs.SetInt(AreValuesSetKey, 1);

        UpdateDisplay();
    }

    /// <summary>
    /// Rebuilds every label from the fields; for example drag 3 shows "Drag: 3.0" with "F1", while
    /// swipeForce uses default formatting, so 25 shows "S Force: 25".
    /// </summary>
    void UpdateDisplay()
    {
        swipeForceText.text = "S Force: " + swipeForce.ToString();
        dragText.text = "Drag: " + drag.ToString("F1");
        angularDragText.text = "A Drag: " + angularDrag.ToString("F2");
        gravityText.text = "Gravity: " + gravity.ToString("F1");
        cameraSpeedText.text = "C Speed: " + cameraSpeed.ToString("F1");
        // The label follows computeForce, not inputMethod.
        inputMethodText.text = computeForce ? "Computed" : "Ranged";
        computedSwipeForceText.text = "S Force: " + computedSwipeForce.ToString("F1");
        minComputedSwipeForceText.text = "Min Force: " + minComputedSwipeForce.ToString("F2");
        computedForceAText.text = "Force A: " + computedForceA.ToString("F2");
        computedForceBText.text = "Force B: " + computedForceB.ToString("F2");
        computedForceCText.text = "Force C: " + computedForceC.ToString("F2");
        minForcetresholdText.text = "Treshold: " + minForceTreshold.ToString("F2");
        // No separator is added, so the label reads "Custom PAYES" or "Custom PANO".
        patternCustomArrayText.text = "Custom PA" + (patternCustomArray ? "YES": "NO");
        initialHeightText.text = "I Height: " + initialHeight.ToString();
        patternRangeSelectorText.text = "Selector R: " + patternRangeSelector.ToString();
        frameRateText.text = "Target FR: " + frameRate.ToString();
        fixedUpdateRateText.text = "FU Time Step: " + fixedUpdateRate.ToString("F3");
    }

    /// <summary>
    /// Order matters: push to components, persist, then close; the close reloads from the values
    /// just saved, so the fields end unchanged.
    /// </summary>
    public void SavePlayerPrefsButton()
    {
        SetValuesInControllers();
        SavePlayerPrefs();
        ClosePlayerPrefsPanel();
    }
    void SavePlayerPrefs()
    {
        PlayerPrefs.SetFloat(SwipeForceKey, swipeForce);
        PlayerPrefs.SetFloat(DragKey, drag);
        PlayerPrefs.SetFloat(AngularDragKey, angularDrag);
        PlayerPrefs.SetFloat(GravityKey, gravity);
        PlayerPrefs.SetFloat(CameraSpeedKey, cameraSpeed);
        // Stored from computeForce, so the toggle state is what persists.
        PlayerPrefs.SetInt(InputMethodKey, computeForce? 1 : 0);
        PlayerPrefs.SetFloat(ComputedSwipeForceKey, computedSwipeForce);
        PlayerPrefs.SetFloat(MinComputedSwipeForceKey, minComputedSwipeForce);
        PlayerPrefs.SetFloat(ComputedForceAKey, computedForceA);
        PlayerPrefs.SetFloat(ComputedForceBKey, computedForceB);
        PlayerPrefs.SetFloat(ComputedForceCKey, computedForceC);
        PlayerPrefs.SetFloat(MinForceTresholdKey, minForceTreshold);
        PlayerPrefs.SetInt(PatternCustomArrayKey, patternCustomArray ? 1 : 0);
        PlayerPrefs.SetInt(InitialHeightKey, initialHeight);
        PlayerPrefs.SetInt(PatternRangeSelectorKey, patternRangeSelector);
        PlayerPrefs.SetInt(FrameRateKey, frameRate);
        PlayerPrefs.SetFloat(FixedUpdateRateKey, fixedUpdateRate);
    }

  





    /// <summary>
    /// None of the step buttons clamps its field, so repeated presses can take a value below zero;
    /// the change only takes effect after saving.
    /// </summary>
    public void  ForcePlus()
    {
        swipeForce = swipeForce + 1;

        UpdateDisplay();
    }
    public void ForceMinus()
    {
        swipeForce = swipeForce - 1;
        UpdateDisplay();
    }





    public void DragPlus()
    {
        // Repeated float steps can drift, for example 3 + 0.1 + 0.1 + 0.1 may become 3.2999...,
        // which the "F1" display shows as 3.3.
        drag = drag + 0.1f;
        UpdateDisplay();
    }
    public void DragMinus()
    {
        drag = drag - 0.1f;
        UpdateDisplay();
    }





    public void AngularDragPlus()
    {
        angularDrag = angularDrag +0.05f;
        UpdateDisplay();
    }
    public void AngularDragMinus()
    {
        angularDrag = angularDrag - 0.05f;
        UpdateDisplay();
    }





    public void GravityPlus()
    {
        gravity = gravity + 0.1f;
        UpdateDisplay();

    }
    public void GravityMinus()
    {
        gravity = gravity - 0.1f;
        UpdateDisplay();
    }




    

    public void CameraSpeedPlus()
    {
        cameraSpeed = cameraSpeed + 0.1f;
        UpdateDisplay();
    }
    public void CameraSpeedMinus()
    {
        cameraSpeed = cameraSpeed - 0.1f;
        UpdateDisplay();
    }



    /// <summary>
    /// Flips the flag and keeps inputMethod matching it, so the value saved and the value shown
    /// agree.
    /// </summary>
    public void ToggleInputMethodButton()
    {
        computeForce = !computeForce;
  
        // usefull only when new game
        inputMethod = computeForce ? 1 : 0;

        print("input: " + computeForce + " , " + inputMethod);

        UpdateDisplay();
    }



    public void ComputedSwipeForcePlus()
    {
        // Half-unit steps, while the label shows one decimal, so 25 becomes 25.5.
        computedSwipeForce += 0.5f;

        UpdateDisplay();
    }
    public void ComputedSwipeForceMinus()
    {
        computedSwipeForce -= 0.5f;

        UpdateDisplay();
    }

    public void MinComputedSwipeForcePlus()
    {
        minComputedSwipeForce = minComputedSwipeForce + 0.1f;
        UpdateDisplay();
    }
    public void MinComputedSwipeForceMinus()
    {
        minComputedSwipeForce = minComputedSwipeForce - 0.1f;
        UpdateDisplay();
    }

    public void ComputedForceAPlus()
    {
        computedForceA = computedForceA + 0.01f;
        UpdateDisplay();
    }
    public void ComputedForceAMinus()
    {
        computedForceA = computedForceA - 0.01f;
        UpdateDisplay();
    }
    public void computedForceBPlus()
    {
        computedForceB = computedForceB + 0.01f;
        UpdateDisplay();
    }
    public void computedForceBMinus()
    {
        computedForceB = computedForceB - 0.01f;
        UpdateDisplay();
    }
    public void computedForceCPlus()
    {
        computedForceC = computedForceC + 0.01f;
        UpdateDisplay();
    }
    public void computedForceCMinus()
    {
        computedForceC = computedForceC - 0.01f;
        UpdateDisplay();
    }
    public void MinForceTresholdPlus()
    {
        minForceTreshold = minForceTreshold + 0.01f;
        UpdateDisplay();
    }
    public void MinForceTresholdMinus()
    {
        minForceTreshold = minForceTreshold - 0.01f;
        UpdateDisplay();
    }
    public void PatternCustomArrayToggle()
    {
        patternCustomArray = !patternCustomArray;
        UpdateDisplay();
    }
    

    public void PatternRangeSelectorMinus()
    {
        patternRangeSelector--;
        UpdateDisplay();
    }
    public void PatternRangeSelectorPlus()
    {
        patternRangeSelector++;
        UpdateDisplay();
    }
    public void InitialHeightMinus()
    {
        // Height moves in steps of 100 and is pushed to DevelopmentControl only on save.
        initialHeight = initialHeight - 100;
        UpdateDisplay();
    }
    public void InitialHeightPlus()
    {
        initialHeight = initialHeight + 100;
        UpdateDisplay();
    }
    public void FrameRateMinus()
    {
        frameRate--;
        UpdateDisplay();
    }
    public void FrameRatePlus()
    {
        frameRate++;
        UpdateDisplay();
    }
    public void FixedUpdateRateMinus()
    {
        // Steps of 0.001 seconds, shown with three decimals, so 0.020 becomes 0.019.
        fixedUpdateRate -= 0.001f;
        UpdateDisplay();
    }
    public void FixedUpdateRatePlus()
    {
        fixedUpdateRate += 0.001f;
        UpdateDisplay();
    }

    /// <summary>
    /// Unlike the setting buttons, this forwards straight to GameManager and takes effect at once.
    /// </summary>
    public void AddCoins(int coins)
    {
        gm.IncreaseCoinScore(coins);
    }
    public void AddLives(int lives)
    {
        gm.IncreaseLives(lives);
    }
    private void Update()
    {
        // Pressing F prints the current target frame rate to the console.
        if (Input.GetKeyDown(KeyCode.F))
        {
            print(Application.targetFrameRate);
        }
    }


}
