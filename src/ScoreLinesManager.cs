/*
 * Places the player's best height as a breakable line in the level. GameManager shows the height
 * as initialHeight + camera y - 8, so the best height H stands at world y = H - initialHeight + 8.
 */
using UnityEngine;

public class ScoreLinesManager : MonoBehaviour
{
    public HighScoreLine highScoreLinePrefab;

    public void InstantiateLocalHighScoreLine(int initialHeight)
    {
        int best = FlowSingleton.instance.playerData.localHighScore;
        if (best <= initialHeight)
        {
            return;
        }

        Vector3 position = new Vector3(transform.position.x, best - initialHeight + 8, transform.position.z);
        HighScoreLine line = Instantiate(highScoreLinePrefab, position, Quaternion.identity);
        line.score.text = best + " m";
    }
}
