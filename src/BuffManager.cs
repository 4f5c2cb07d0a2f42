/*
 * Builds a three-option reward choice, shows it on buttons and applies the option the player
 * picks. On first entry it reads the saved height, filters the weighted option table to coin
 * rewards and items below maximum rank, draws three distinct entries by weight, and turns each
 * into an AvailableBuff with colors, icon, quantity and explanation. The results are cached on
 * FlowSingleton with buffsComputed set, so a later Start shows the same options instead of
 * rerolling. ChooseBuffButton accepts a single pick, stores the reward through SaveLoadManager,
 * updates FlowSingleton, sends an analytics record of the chosen and the two rejected options, and
 * tells LevelManager to continue.
 */
using UnityEngine;

public class BuffManager : MonoBehaviour
{
    /// <summary>
    /// When set, fakeHeight replaces the saved height in the quantity formulas.
    /// </summary>
    public bool fakeGameStateHeight;
    public int fakeHeight;
    public BuffButton[] buttons;
    public LevelManager levelManager;

    public bool computeDarkColor;

    private const int BuffTypeCount = 6;

    private int[] selectedBuffTypes;
    public AvailableBuff[] availableBuffs;
    private int totalBuffOptions;
    private int height;

    [Header("Refrences")]
    public bool allBuffsRandom;
    public ItemDB items;
    public Buff[] buffs;
    private int itemCount;
    private int buffCount;
    public BuffProb[] buffProbs;

    bool selected;

    /// <summary>
    /// Other code relies on exactly three: SetRejectedBuffs handles only ids 0, 1 and 2.
    /// </summary>
    private int numberOfSelectableBuffs = 3;

    void Start()
    {
        // The flag lives on FlowSingleton, so buffs rolled once stay fixed until something clears
        // it. The steps below must run in this order, because each fills data the next one reads:
        // height, then the filtered list and picks, then the buff values.
        if (!FlowSingleton.instance.buffsComputed)
        {
            GetHeight();
            RandomBuffs(numberOfSelectableBuffs);
            SetAvailableBuffsValues();
            SetButtonsBuffs();
        }
        else
        {
            SetButtonsWithPreviouslyComputedBuffs();
        }
    }

    void SetButtonsWithPreviouslyComputedBuffs()
    {
        // Copies references out of FlowSingleton.computedBuffs, so the cached objects themselves
        // are shown; at least three entries are needed.
        availableBuffs = new AvailableBuff[numberOfSelectableBuffs];
        for (int i = 0; i < numberOfSelectableBuffs; i++)
        {
            availableBuffs[i] = FlowSingleton.instance.computedBuffs[i];
        }

        SetButtonsBuffs();
    }

    void SetButtonsBuffs()
    {
        for (int i = 0; i < numberOfSelectableBuffs; i++)
        {
            buttons[i].buff = availableBuffs[i];
            buttons[i].SetUI();
        }
    }

    void SetAvailableBuffsValues()
    {
        for (int i = 0; i < numberOfSelectableBuffs; i++)
        {
            availableBuffs[i] = new AvailableBuff();
            // Runs before the type is chosen, filling colors, icon and, for items, itemType.
            SetButtonProperties(i);
            // A FreeCoins entry becomes a Coin buff; any other entry becomes an Item, or a
            // RandomItem when allBuffsRandom is set.
            availableBuffs[i].type = availableBuffProbs[selectedBuffTypes[i]].buff == BuffProbType.FreeCoins ? BuffType.Coin : allBuffsRandom ? BuffType.RandomItem : BuffType.Item;
            availableBuffs[i].quantity = SetQuantitiesByHeight(availableBuffs[i].type);

            // Coin text comes from the buffs table at the Coin enum index, item text from the
            // ItemDB entry the option points to.
            availableBuffs[i].explanation = availableBuffProbs[selectedBuffTypes[i]].buff == BuffProbType.FreeCoins ? buffs[(int)BuffType.Coin].exlpanation : items.data[availableBuffProbs[selectedBuffTypes[i]].itemIndex].explanation;
            QuantitiesInExplanations(availableBuffs[i]);

            // The same object goes into the cache, so later changes to availableBuffs[i] show
            // there too.
            FlowSingleton.instance.computedBuffs[i] = availableBuffs[i];
        }

        FlowSingleton.instance.buffsComputed = true;

    }

    /// <summary>
    /// Fills the "[1]" placeholder in the text. For three item kinds it becomes the item's value at
    /// the player's current rank, truncated to an integer, so a rank value of 2.7 shows as 2.
    /// CoinPicker text is replaced outright once its rank exceeds 1. Coin text gets the formatted
    /// quantity, and RandomItem buffs keep their text unchanged.
    /// </summary>
    void QuantitiesInExplanations(AvailableBuff buff)
    {
        if (buff.type == BuffType.Item)
        {
            switch (buff.itemType)
            {
                case DoubleTapItem.BarsByCoins:
                    int rank = GetRank(DoubleTapItem.BarsByCoins);
                    buff.explanation = buff.explanation.Replace("[1]", ((int)items.data[(int)DoubleTapItem.BarsByCoins].rankValues[rank]).ToString());
                    break;
                case DoubleTapItem.BarsByTime:
                    rank = GetRank(DoubleTapItem.BarsByTime);
                    buff.explanation = buff.explanation.Replace("[1]", ((int)items.data[(int)DoubleTapItem.BarsByTime].rankValues[rank]).ToString());
                    break;
                case DoubleTapItem.ForceField:
                    rank = GetRank(DoubleTapItem.ForceField);
                    buff.explanation = buff.explanation.Replace("[1]", ((int)items.data[(int)DoubleTapItem.ForceField].rankValues[rank]).ToString());
                    break;
                case DoubleTapItem.CoinPicker:
                    rank = GetRank(DoubleTapItem.CoinPicker);
                    if (rank > 1) buff.explanation = "Increase coin pulling range";
                    break;
                default:
                    break;
            }
        }
        else if (buff.type == BuffType.Coin)
        {
            buff.explanation = buff.explanation.Replace("[1]", QuantityString(buff.quantity));
        }

    }

    private int GetRank(DoubleTapItem item)
    {
        // Indexes the game state by the item's enum value, so the enum order must match the layout
        // of unlockedItemsRank.
        return FlowSingleton.instance.gameState.unlockedItemsRank[(int)item];
    }

    void SetButtonProperties(int i)
    {
        if (availableBuffProbs[selectedBuffTypes[i]].buff == BuffProbType.FreeCoins)
        {
            SetButtonValuesForABuff(i, (int)BuffType.Coin);
        }
        else
        {
            SetButtonValuesForAnItem(i, items.data[availableBuffProbs[selectedBuffTypes[i]].itemIndex]);
        }
    }

    void SetButtonValuesForABuff(int availableBuffIndex, int referenceBuffI)
    {
        // With overrideButtonColor the icon takes its own color; otherwise it uses the button
        // color.
        if (buffs[referenceBuffI].overrideButtonColor)
        {
            availableBuffs[availableBuffIndex].iconColor = buffs[referenceBuffI].iconColor;
        }
        else
        {
            availableBuffs[availableBuffIndex].iconColor = buffs[referenceBuffI].buttonColor;
        }
        availableBuffs[availableBuffIndex].icon = buffs[referenceBuffI].icon;
        availableBuffs[availableBuffIndex].buttonColor = buffs[referenceBuffI].buttonColor;
        availableBuffs[availableBuffIndex].darkColor = buffs[referenceBuffI].darkColor;
    }

    void SetButtonValuesForAnItem(int availableBuffIndex, ItemData selectedItem)
    {
        availableBuffs[availableBuffIndex].buttonColor = selectedItem.mainColor;
        availableBuffs[availableBuffIndex].iconColor = selectedItem.mainColor;
        availableBuffs[availableBuffIndex].darkColor = selectedItem.darkenedColor;
        availableBuffs[availableBuffIndex].icon = selectedItem.icon;
        availableBuffs[availableBuffIndex].itemType = selectedItem.type;
    }

    private int SetQuantitiesByHeight(BuffType type)
    {
        switch (type)
        {
            case BuffType.Item:
                return 1;
            case BuffType.BottomBar:
                // Linear in height with ±10% jitter, then truncated and held to 1..15. Example:
                // height 500 gives 1.313187 + 2.03 = 3.343, times 0.9 to 1.1 gives 3.01 to 3.68,
                // so 3 bars.
                return Mathf.Clamp((int)((1.313187f + .00406f * height) * Random.Range(.9f, 1.1f)), 1, 15);
            case BuffType.Coin:
                // Scales with checkpoints reached, so zero checkpoints yields zero coins.
                return RemoteSettingsManager.instance.baseCoinBuff * FlowSingleton.instance.gameState.reachedCheckpoints;
            case BuffType.FreeHeight:
                // Takes 9% to 15% of height, and integer division then multiplication by 10 rounds
                // it down to a multiple of ten. Example: height 1000 with factor 0.123 gives 123,
                // then 120; the result is then held to 20..800.
                int mult10 = (int)(height * Random.Range(0.09f, 0.15f)) / 10 * 10;
                return Mathf.Clamp(mult10, 20, 800);
            case BuffType.Ticket:
                return 1;
            case BuffType.RandomItem:
                return 1;
            default:
                return 1;
        }
    }

    public void ChooseBuffButton(int id)
    {
        // Ignores further presses once any button has been chosen, so the reward is applied only
        // once per instance.
        if (selected)
            return;
        selected = true;

        switch (availableBuffs[id].type)
        {
            case BuffType.Item:
                SaveLoadManager.SetBuffItem((int)availableBuffs[id].itemType);
                break;
            case BuffType.BottomBar:
                SaveLoadManager.SetExtraBottomBars(availableBuffs[id].quantity);
                break;
            case BuffType.Coin:
                SaveLoadManager.UpdateInGameCoins(availableBuffs[id].quantity);
                break;
            case BuffType.FreeHeight:
                SaveLoadManager.SetExtraHeight(availableBuffs[id].quantity);
                break;
            case BuffType.Ticket:
                SaveLoadManager.UpdateTickets(1);
                break;
            case BuffType.RandomItem:
                // The concrete item is picked only now, uniformly over every ItemDB entry rather
                // than the filtered list.
                SaveLoadManager.SetBuffItem(Random.Range(0, items.data.Length));
                break;
            default:
                break;
        }

        // Runs after the reward is saved and before analytics and LevelManager, so both later
        // steps see the updated state.
        FlowSingleton.UpdateSingletonAfterChoosingBuff(availableBuffs[id].type);
        
        SendBuffSelectedData(id);

        levelManager.ContinueAfterCheckpointButton();
    }

    private void SendBuffSelectedData(int id)
    {
        var dto = new BuffSelectedDTO();
        dto.buffId = CustomAnalyticsManager.GetBuffType(availableBuffs[id]);
        if (availableBuffs[id].type == BuffType.Coin)
        {
            // Coin buffs have no item rank, so -1 marks them in analytics.
            dto.buffRank = -1;
        }
        else
        {
            dto.buffRank = GetRank(availableBuffs[id].itemType);
        }
        SetRejectedBuffs(ref dto, id);
        CustomAnalyticsManager.BuffSelected(dto);

    }

    /// <summary>
    /// Records the two options not taken, in index order, with ranks following the same
    /// -1-for-coins rule as the chosen buff.
    /// </summary>
    private void SetRejectedBuffs(ref BuffSelectedDTO dto, int id)
    {
        if (id == 0)
        {
            dto.rejectedBuff1Id = CustomAnalyticsManager.GetBuffType(availableBuffs[1]);
            dto.rejectedBuff2Id = CustomAnalyticsManager.GetBuffType(availableBuffs[2]);

            if (availableBuffs[1].type == BuffType.Coin)
            {
                dto.rejectedBuff1Rank = -1;
            }
            else
            {
                dto.rejectedBuff1Rank = GetRank(availableBuffs[1].itemType);
            }

            if (availableBuffs[2].type == BuffType.Coin)
            {
                dto.rejectedBuff2Rank = -1;
            }
            else
            {
                dto.rejectedBuff2Rank = GetRank(availableBuffs[2].itemType);
            }

        }
        else if (id == 1)
        {
            dto.rejectedBuff1Id = CustomAnalyticsManager.GetBuffType(availableBuffs[0]);
            dto.rejectedBuff2Id = CustomAnalyticsManager.GetBuffType(availableBuffs[2]);

            if (availableBuffs[0].type == BuffType.Coin)
            {
                dto.rejectedBuff1Rank = -1;
            }
            else
            {
                dto.rejectedBuff1Rank = GetRank(availableBuffs[0].itemType);
            }

            if (availableBuffs[2].type == BuffType.Coin)
            {
                dto.rejectedBuff2Rank = -1;
            }
            else
            {
                dto.rejectedBuff2Rank = GetRank(availableBuffs[2].itemType);
            }
            
        }
        else if (id == 2)
        {
            dto.rejectedBuff1Id = CustomAnalyticsManager.GetBuffType(availableBuffs[0]);
            dto.rejectedBuff2Id = CustomAnalyticsManager.GetBuffType(availableBuffs[1]);

            if (availableBuffs[0].type == BuffType.Coin)
            {
                dto.rejectedBuff1Rank = -1;
            }
            else
            {
                dto.rejectedBuff1Rank = GetRank(availableBuffs[0].itemType);
            }

            if (availableBuffs[1].type == BuffType.Coin)
            {
                dto.rejectedBuff2Rank = -1;
            }
            else
            {
                dto.rejectedBuff2Rank = GetRank(availableBuffs[1].itemType);
            }
        }
        else
        {
            // Any id outside 0..2 leaves the rejected fields at their defaults.
            Debug.LogError("Wrong available biff id: " + id);
        }
    }

    private void GetHeight()
    {
        if (!fakeGameStateHeight)
        {
            // Loads the whole save for the current saveId to read its height.
            height = SaveLoadManager.Load(FlowSingleton.instance.saveId).height;
        }
        else
        {
            height = fakeHeight;
        }
    }

    void RandomBuffs(int numberOfBuffs)
    {
        selectedBuffTypes = new int[numberOfBuffs];
        availableBuffs = new AvailableBuff[numberOfBuffs];

        // Replaces any previous cache with a new array of the same size.
        FlowSingleton.instance.computedBuffs = new AvailableBuff[numberOfBuffs];

        AddItemsAndBuffsProbabilities();
    }

    /// <summary>
    /// The filtered option list; selectedBuffTypes holds indices into this list, not into
    /// buffProbs.
    /// </summary>
    System.Collections.Generic.List<BuffProb> availableBuffProbs;
    void AddItemsAndBuffsProbabilities()
    {
        RemoveNonAvbailableOptions();
        for (int i = 0; i < numberOfSelectableBuffs; i++)
        {
            selectedBuffTypes[i] = ChooseFromTotalBuffsOptions();
            for (int u = 0; u < i; u++)
            {
                // A duplicate draw steps i back so the slot is drawn again. The i < Count check
                // allows the retry only while the list has more options than the current slot
                // index, so with two options the third slot may repeat one.
                if (selectedBuffTypes[i] == selectedBuffTypes[u] && i < availableBuffProbs.Count)
                {
                    i--;
                }
            }
        }
    }

    private void RemoveNonAvbailableOptions()
    {
        availableBuffProbs = new System.Collections.Generic.List<BuffProb>(); 
        int amount = buffProbs.Length;
        for (int i = 0; i < amount; i++)
        {
            if (buffProbs[i].buff != BuffProbType.FreeCoins)
            {
                // Items already at ItemsManager.MaxRank are dropped, while FreeCoins entries are
                // always kept.
                if (FlowSingleton.instance.gameState.unlockedItemsRank[(int)buffProbs[i].itemType] < ItemsManager.MaxRank)
                {
                    availableBuffProbs.Add(buffProbs[i]);
                }
            }
            else
            {
                availableBuffProbs.Add(buffProbs[i]);
            }
        }
    }

    /// <summary>
    /// Weighted draw: scales a uniform value by the sum of the weights, then walks the list
    /// subtracting each weight until the value falls inside one. Example: weights 1 and 3 sum to 4;
    /// a draw of 0.625 gives 2.5, which passes the first entry, leaves 1.5, and picks index 1.
    /// </summary>
    private int ChooseFromTotalBuffsOptions()
    {
        float totalSum = 0f;
        int count = availableBuffProbs.Count;

        for (int i = 0; i < count; i++)
        {
            totalSum += availableBuffProbs[i].prob;
        }

        float rv = Random.value * totalSum;

        for (int i = 0; i < count; i++)
        {
            if (rv < availableBuffProbs[i].prob)
            {
                return i;
            }
            rv -= availableBuffProbs[i].prob;
        }

        // Reached only when float rounding leaves rv at or past the last weight; falls back to the
        // last index.
        return count - 1;
    }

    public static string QuantityString(int quantity)
    {
        // Values above 9999 are shown in thousands, so 12500 becomes "12.5k" and 10000 becomes
        // "10k", while 9999 is printed as is.
        if (quantity > 9999)
        {
            return (quantity / 1000f).ToString() + "k";
        }
        return quantity.ToString();
    }
}

/// <summary>
/// Plain data for one offered option, filled by BuffManager and handed to a BuffButton before SetUI
/// runs.
/// </summary>
public class AvailableBuff
{
    /// <summary>
    /// These defaults hold only until BuffManager assigns values.
    /// </summary>
    public BuffType type = BuffType.RandomItem;
    public int quantity = 0;
    public Sprite icon = null;
    public Color buttonColor = Color.white;
    

    BuffProbType buffProbType;
    public Color iconColor;
    public Color darkColor;
    public DoubleTapItem itemType;
    public string explanation;
}
