/*
 * Holds the in-game interface that GameManager and LevelManager drive: the height, coin and lives
 * counters, the start instructions and tutorial, the stage labels with their faders, and the pause,
 * player-dead and game-over panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    [Header("Counters")]
    public Text livesText;
    public Text coinScoreDisplay;
    public Text heightText;

    [Header("Start")]
    public Text startingHeightDisplay;
    public Text stageDisplay;
    public GameObject startInstructionsButton;
    public Fader fingerFader;
    public Fader[] dottedLineFader;
    public GameObject tutorial;

    [Header("Checkpoint")]
    public Text stageCompleteDisplay;
    public Fader stageCompleteFader;
    public Text finalHeightDisplay;
    public Fader finalHegihtFader;

    [Header("Panels")]
    public GameObject inGameUICanvas;
    public GameObject bigPanel;
    public GameObject gameOverPanel;
    public GameObject playerDeadPanel;
    public GameObject checkpointPanel;
    public GameObject pausePanel;
    public GameObject pauseContent;
    public GameObject colorChangeContent;
    public GameObject rateusPanelGameOver;
    public GameObject rateusPanelDeadPlayer;

    [Header("Game Over")]
    public GameObject highscorePanel;
    public Text maxGameRunHeightNoHighScore;
    public Text maxGameRunHeightWithHighScore;
    public Text gameRunCoins;
    public Text totalCoinScore;
    public Text finalTimeDisplay;

    [Header("Player Dead")]
    public Text gameOverCurrentScoreText;
    public Text highScoreText;

    /// <summary>
    /// Lives remain: the panel offers to continue from the checkpoint or to change skin.
    /// </summary>
    public void ShowPlayerDeadPanel()
    {
        gameOverPanel.SetActive(false);
        playerDeadPanel.SetActive(true);
    }

    /// <summary>
    /// No lives left: the run's final height, time and coins are shown on this panel.
    /// </summary>
    public void ShowGameOverPanel()
    {
        playerDeadPanel.SetActive(false);
        gameOverPanel.SetActive(true);
    }
}
