/*
 * Shows one save slot. Start first makes the button interactable only when SaveLoadManager returns
 * a save for SaveID. It then either fills the labels and bottom-bar icons from that save or shows
 * the new-game button instead. DeleteSavedGame switches to the empty layout and removes the save.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadButton : MonoBehaviour
{
    public int SaveID;
    public Button button;
    public Text height;
    public Text lives;
    public Text coins;
    public Text name;

    public Image singleTapIcon;
    public Image doubleTapIcon;
    public Image[] activeBottomBars;

    public GameObject newGameButton;
    public GameObject buttonContent;

    GameState gameState;

    // Use this for initialization
    void Start()
    {
        SetButtonEnabled();
        SetElementsActive();
    }

    void SetElementsActive()
    {
        if (button.interactable)
        {
            // This loads the slot a second time instead of reusing the result from
            // SetButtonEnabled.
            gameState = SaveLoadManager.Load(SaveID);
            height.text = "Height: " + gameState.height.ToString() + " meters";
            name.text = "Save Slot " + SaveID.ToString();
            lives.text = "x" + gameState.lives.ToString();
            coins.text = "x" + gameState.coins.ToString();

            // Exactly 15 bars are read, so both the Image array and the saved flags need at least
            // 15 entries or indexing throws.
            for (int i = 0; i < 15; i++)
            {
                activeBottomBars[i].gameObject.SetActive(gameState.activeBottomBars[i]);
            }
        }
        else
        {
            buttonContent.SetActive(false);
            newGameButton.SetActive(true);
        }
    }

    public void SetButtonEnabled()
    {
        button = GetComponent<Button>();
        button.interactable = SaveLoadManager.Load(SaveID) != null;
    }

    public void DeleteSavedGame()
    {
        buttonContent.SetActive(false);
        newGameButton.SetActive(true);
        button.interactable = false;
        print("delete button");
        SaveLoadManager.Delete(SaveID);
    }
}
