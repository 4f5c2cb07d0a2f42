using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

// this class handles all the flow of the game, including all scenes transtions and changes related to currently active scene

public class LevelManager : MonoBehaviour
{
    // events

    public delegate void SceneExit();

    public static event SceneExit OnSceneExit;

    // static references
    public static LevelManager instance;

    // external
    public FlowSingleton gameFlowSingleton;
    public GameObject fadeOutPanel;
    public GameObject initialHeightDisplay;

    // time related
    public float loadDelay = 0.5f;
    public float splasScreenFadeTime = 1.6f; // time in curoutine for splash screen fade in  appplied before loading first scene
    public float fadeTime = 1.3f; // time applies for for scene transitions and gamePlay pause menu

    private void Awake()
    {
        // set static reference to manager
        instance = this;
    }
    void Start()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            // if first time load directly from game scene
            if (FlowSingleton.instance.playerData.firstTime)
            {
                FlowSingleton.instance.playerData.firstTime = false;
                // save player data
                SaveLoadManager.SavePlayerData(FlowSingleton.instance.playerData);

                // load game scene
                StartCoroutine(FadeOutPanelAndLoadGameScene());
            }
            else
            {
                StartCoroutine(FadeOutPanelAndLoadStartMenu());
            }
        }
        else
        {
            // get flow singleton
            gameFlowSingleton = FlowSingleton.instance;

        }
        FadeIn();

    }

    void FadeIn()
    {
        // screen transition in
        switch (SceneManager.GetActiveScene().name)
        {
            case ("_StartMenu"):
                DoFadeIn();
                break; //invoke the fade in animation of main menu

            case ("Load Menu"):
                DoFadeIn();
                break; //invoke the load menu animation of Load Menu

            case ("Level 03"):
                DoFadeIn();
                break; //invoke the pause menu animation of game

            default:
                DoFadeIn();
                break; 
        }


    }
    void DoFadeIn()
    {
        // enable fade out panel 
        if (fadeOutPanel)
        {
            fadeOutPanel.SetActive(true);

            // fade out fade the panel in reverse
            Fader fader = fadeOutPanel.GetComponent<Fader>();

            if (fader)
            {
                fader.duration = 2.3f;
                fader.Fade(Fader.FadeStatus.FadeOut, 0);
            }

            // execute faders for level 03 initial stuff (to ignode unwanted scene flash)
            if (SceneManager.GetActiveScene().name == "Level 03")
            {
                Fader startingHeightFader = GameManager.instance.ui.startingHeightDisplay.GetComponent<Fader>();
                startingHeightFader.Fade(Fader.FadeStatus.FadeOut, 0);

                // fade in animation for stage title
                Fader stageFader = GameManager.instance.ui.stageDisplay.GetComponent<Fader>();
                stageFader.Fade(Fader.FadeStatus.FadeOut, 0);
            }
            // disable panel after fade out
            StartCoroutine(DisablePanel());
        }
    }
    IEnumerator DisablePanel()
    {

        float time = SceneManager.GetActiveScene().name == "Level 03" ? 2.3f : fadeTime; 
            yield return new WaitForSeconds(time); // for level 03 wait for overlpaped couroutines to end before disabling the panel
        fadeOutPanel.transform.parent.gameObject.SetActive(false);

        // disable initial height display in game scene as it is usually shown in GameManager
        if (GameManager.instance && GameManager.instance.ui.startingHeightDisplay)
        {
            
            GameManager.instance.ui.startingHeightDisplay.gameObject.SetActive(false);
            GameManager.instance.ui.stageDisplay.gameObject.SetActive(false);
        }
    }

    // used at splash screen to load the start menu
    IEnumerator FadeOutPanelAndLoadStartMenu()
    {
        yield return new WaitForSeconds(1.3f);

        // display faders
        FadeOut();

        yield return new WaitForSeconds(splasScreenFadeTime); 

        // load main menu
        SceneManager.LoadScene("_StartMenu");
    }

    // used at splash screen to load the game scene
    IEnumerator FadeOutPanelAndLoadGameScene()
    {
        yield return new WaitForSeconds(1.3f);

        // display faders
        FadeOut();

        yield return new WaitForSeconds(splasScreenFadeTime); 

        // load game scene
        SceneManager.LoadScene("Level 03");
    }



    void FadeOut()
    {
        // enable agest panel fadeing panel in main menu
        fadeOutPanel.transform.parent.gameObject.SetActive(true);
        fadeOutPanel.SetActive(true);

        // reset alpha value to zero
        Color col = fadeOutPanel.GetComponent<Image>().color;
        col.a = 0f;
        fadeOutPanel.GetComponent<Image>().color = col;
        
        // fade in animation
        Fader fader = fadeOutPanel.GetComponent<Fader>();
        if (fader)
        {
            fader.duration = 1.3f;
            fader.Fade(Fader.FadeStatus.FadeIn, 0); 
        }
    }

    // update
    private void Update()
    {
        ReturnOnEscKey();

        // restart level on R key pressed
        if (Input.GetKeyDown(KeyCode.R))
        {
            ReloadLevel();
        }
    }

    void ReturnOnEscKey()
    {
        // return to start menu in main menu
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name == "_StartMenu")
            {
                QuitGame();
            }
            else if (SceneManager.GetActiveScene().name != "Level 03")
            {
                if (SceneManager.GetActiveScene().name != "_StartMenu")
                {
                    LoadLastScene();
                }
            }
        }
    }

    public static void StoreLastScene()
    {
        // save the current scene
        FindObjectOfType<FlowSingleton>().lastScene = SceneManager.GetActiveScene().buildIndex;
    }
    public void LoadLastScene()
    {
        // get flow singleton if null
        if (!gameFlowSingleton)
        {
            gameFlowSingleton = FindObjectOfType<FlowSingleton>();
        }
        SceneManager.LoadScene(gameFlowSingleton.lastScene);

    }

    GameObject FindActivePrompt()
    {
        return GameObject.FindGameObjectWithTag("UI_Prompt");
    }

    public void LoadLevel(string level) // name of the scene
    {
        // save last scene for return scene
        StoreLastScene();

        StartCoroutine(LoadLevelAfterDelay(level));
    }
    IEnumerator LoadLevelAfterDelay(string level)
    {

        // animation before scene transition based on active scene
        FadoOutSelector();
        
        yield return new WaitForSeconds(fadeTime);

        // if level03 invoke on exit delegate to stop menu
        if (SceneManager.GetActiveScene().name == "Level 03")
        {
            OnSceneExit?.Invoke();
        }
        
        SceneManager.LoadScene(level);
    }



    void FadoOutSelector()
    {
        // screen transition in
        switch (SceneManager.GetActiveScene().name)
        {
            case ("_StartMenu"):
                FadeOut();
                break; //invoke the fade in animation of main menu

            case ("Load Menu"):
                FadeOut();
                break;//invoke the load menu animation of Load Menu

            default:
                FadeOut();
                break;
        }


    }
 



    public void ReloadLevel()
    {
        // invoke the OnSceneExit event
         OnSceneExit?.Invoke();

        // reload level
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    // level changing stuff:
    // start menu

    public void LoadBossButton(int bossId)
    {

        FlowSingleton.instance.bossTesting = true;
        FlowSingleton.instance.bossId = bossId;

        LoadOnlyGame();
    }

    // loads from start menu
    public void NewGameOrLoadMenu()
    {
        // WARNING: overriting slot 1 will erase previous save file

        // new game
        if (SaveLoadManager.SlotOneEmpty()) // no save files
        {
            if (DevelopmentControl.instance.skipLoadoutScene)
            {
                LoadNewGameButton();
            }
            else
            {
                LoadLevel("Load Out");
            }
        }
        else
        {
            FlowSingleton.instance.bossTesting = false;
            LoadOnlyGame();
        }
    }
    public void QuitGame()
    {
        // quit application
        Application.Quit();
    }

    // load out
    public void LoadNewGameButton()
    {
        FlowSingleton.instance.saveId = 1;
        gameFlowSingleton.loadedGame = false;

        // if coming from die menu
        if (SceneManager.GetActiveScene().name == "Level 03")
        {
            Time.timeScale = 1; 
        }
        
        LoadLevel("Level 03");
    }



    public void NewGameLoadOut()
    {
        // Load Out -> New Game
        LoadLevel("Load Out");
    }
    // load menu
    public void LoadSavedGameButton(int saveId)
    {
        gameFlowSingleton.loadedGame = true;
        gameFlowSingleton.saveId = saveId;

        LoadLevel("Level 03");
    }

    // old load menu / for load old dead saved game 

    public void LoadOnlyGame()
    {
        gameFlowSingleton.loadedGame = true;
        gameFlowSingleton.saveId = 1;

        LoadLevel("Level 03");
    }
    public void ContinueAfterCheckpointButton()
    {
        // pass the loaded info from dead screen
        gameFlowSingleton.loadedGame = true;

        LoadLevel("Level 03");
    }

    public void LoadGamePlay() // for buff selection scene // load next game level 
    {
        LoadLevel("Level 03");
    }

    // pass flag to cange skin that will load either new game or load old game after changing skin
    public void ChangeSkinFromBuffSelection()
    {
        FlowSingleton.instance.changeSkinDestination = ChangeSkinDestination.BuffSelection;
        LoadLevel("Change Skin");
    }

    public void ChangeSkinFromDeadPlayer()
    {
        FlowSingleton.instance.changeSkinDestination = ChangeSkinDestination.GamePlay;
        LoadLevel("Change Skin");
    }

    public void ChangeSkinFromStartMenu()
    {
        FlowSingleton.instance.changeSkinDestination = ChangeSkinDestination.StartMenu;
        LoadLevel("Change Skin");
    }

    // on anys sucessfull watched to go back to location
    public void ContinueAfterChangeSkin()
    {
        // go to buff selection from Level 01, 02 or player Dead
        if (FlowSingleton.instance.changeSkinDestination == ChangeSkinDestination.BuffSelection)
        {
            LoadLevel("Buff Selection");
        }
        // go to start menu
        else
        {
            NewGameOrLoadMenu();
        }
    }



    public void QuitGamePlay()
    {
        // if in pause menu
        Time.timeScale = 1;

        // invoke event to stop main menu
        OnSceneExit?.Invoke();

        SceneManager.LoadScene("_StartMenu");
    }

    public void GoToMenu()
    {
        LoadLevel("_StartMenu");
    }
}
