/*
 * On start, writes the player's local high score into the label, as in "best: 120 m".
 */
using UnityEngine;
using UnityEngine.UI;

public class StartMenuHighscore : MonoBehaviour {

    public Text highScoreDisplay;

    void Start () {

        highScoreDisplay.text = "best: " + FlowSingleton.instance.playerData.localHighScore.ToString() + " m";
	}
}
