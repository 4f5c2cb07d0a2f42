/*
 * Keeps the ranked items of the run: the rank tables ItemsAndPowerUpsController reads, the on-screen
 * item buttons, rank-ups from items picked up, and the BarsByCoins item, which raises a bottom bar
 * every rank-value coins.
 */
using UnityEngine;

public class ItemsManager : MonoBehaviour
{
    public static ItemsManager instance;

    public const int MaxRank = 3;

    [Header("Ranked Items")]
    public ItemData coinPickerItem;
    public ItemData forceFieldItem;
    public ItemData ghostItem;
    public ItemData barsByCoinsItem;

    [Header("Buttons")]
    public ItemButton[] buttons;
    public int forceFieldButtonId;
    public int ghostButtonId;

    int coinsSinceLastBar;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        RefreshButtons();
    }

    /// <summary>
    /// item is a (int)DoubleTapItem. The rank stops at 3; the item is added to the unlocked list
    /// (padded with negative values) if it is not there yet, and a passive item is re-applied.
    /// </summary>
    public void IncreaseItemRank(int item)
    {
        GameState state = FlowSingleton.instance.gameState;
        if (state.unlockedItemsRank[item] < MaxRank)
        {
            state.unlockedItemsRank[item]++;
        }

        for (int i = 0; i < state.unlockedItems.Length; i++)
        {
            if (state.unlockedItems[i] == item)
            {
                break;
            }
            if (state.unlockedItems[i] < 0)
            {
                state.unlockedItems[i] = item;
                break;
            }
        }

        RefreshButtons();
        ItemsAndPowerUpsController controller = Ball.instance.itemsAndPowerUpsController;
        if (item == (int)DoubleTapItem.CoinPicker)
            controller.SetCoinPickerByRank();
        if (item == (int)DoubleTapItem.ForceField)
            controller.SetForceFieldByRank();
    }

    /// <summary>
    /// Called on every coin count, and once from GameManager.Start before the run begins, which is
    /// not a coin. With BarsByCoins at rank r, every rankValues[r - 1] coins raise a bottom bar.
    /// </summary>
    public void CoinEarned()
    {
        int rank = ItemsAndPowerUpsController.GetItemRank(DoubleTapItem.BarsByCoins);
        if (rank <= 0 || !GameManager.instance.isGameStarted)
        {
            return;
        }

        coinsSinceLastBar++;
        if (coinsSinceLastBar >= ItemsAndPowerUpsController.GetItemValueByRank(barsByCoinsItem.rankValues, rank))
        {
            coinsSinceLastBar = 0;
            BottomBarManager.instance.ActivateRandomBar();
        }
    }

    void RefreshButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].Refresh();
        }
    }
}
