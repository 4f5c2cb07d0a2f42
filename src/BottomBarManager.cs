/*
 * Keeps a 5-by-3 grid of bar objects, where a bar counts as free when it is not active in the
 * hierarchy. Start copies the flat 15-slot inspector array into the grid row by row. The
 * random-activation path picks a random column, takes the first free bar found from the highest
 * row index downward, activates it and places a pooled effect on it. SetActiveBars and
 * GetActiveBars save and restore the on/off state in the flat array's order.
 */
using UnityEngine;

public class BottomBarManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; holds whichever instance woke last.
    /// </summary>
    public static BottomBarManager instance;
    /// <summary>
    /// Must hold 15 assigned objects, because every loop in this class indexes slots 0 to 14
    /// directly.
    /// </summary>
    public GameObject[] rawBottomBars = new GameObject[15];

    public float activationDelay;
    public StandardJuice bottomBarPlusExplosion;

    /// <summary>
    /// Indexed as [row, column] and filled only in Start, so grid lookups made before then see
    /// nulls.
    /// </summary>
    public GameObject[,] bottomBars = new GameObject[5, 3];

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        SetBottomBarReferences();
    }
    
    private void SetBottomBarReferences()
    {
        // Copies row by row, so slot index = row * 3 + column; for example rawBottomBars[7] lands
        // at bottomBars[2,1].
        int index = 0;
        for(int y = 0; y < 5; y++)
        {
            for(int x = 0; x < 3; x++)
            {
                bottomBars[y,x] = rawBottomBars[index];
                index++;
            }
        }
    }

    GameObject[] GetRow(int rowIndex)
    {
        return new GameObject[3]{bottomBars[rowIndex,0],bottomBars[rowIndex,1],bottomBars[rowIndex,2]};
    }
    GameObject[] GetColumn(int columnIndex)
    {
        return new GameObject[]{
            bottomBars[0, columnIndex],
            bottomBars[1, columnIndex],
            bottomBars[2, columnIndex],
            bottomBars[3, columnIndex],
            bottomBars[4, columnIndex]
            };
    }

    GameObject GetRandomFreeBarInAllColumns(bool fromBottomToTop = false)
    {
        // Without this guard the retry loop below would never end when every bar is active.
        if(!IsAnyBarFree())
        {
            return null;
        }
        
        GameObject target = null;

        // Keeps drawing random columns (0 to 2, since the integer upper bound is exclusive) until
        // one has a free bar; a full column returns null and causes another draw.
        while(target == null)
        {
           target = GetFreeBarInColumn(Random.Range(0, 3), fromBottomToTop);
        }

        return target;
    }

    bool IsAnyBarFree()
    {
        bool areBarsFree = false;
        
        for(int i=0;i<15;i++)
        {
            if(!rawBottomBars[i].activeInHierarchy)
            {
                areBarsFree = true;
                break;
            }
        }

        return areBarsFree;

    }
    public void SetAllBarsActive(bool active)
    {
        for(int i = 0; i < 15; i++)
        {
            rawBottomBars[i].gameObject.SetActive(active);
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown("n"))
        {
            ActivateRandomBar();
        }
    }

    GameObject GetFreeBarInColumn(int columnIndex, bool fromBottomToTop = false)
    {
        int rows = 5;

        GameObject[] column = GetColumn(columnIndex);

        if (fromBottomToTop)
        {
            // Scans from row 4 toward row 0 and returns the first inactive bar it meets.
            for (int i = rows - 1; i >= 0; i--)
            {
                if (!bottomBars[i, columnIndex].activeInHierarchy)
                {
                    return bottomBars[i, columnIndex];
                }
            }
        }
        else
        {
            for (int i = 0; i < rows; i++)
            {
                if (!bottomBars[i, columnIndex].activeInHierarchy)
                {
                    return bottomBars[i, columnIndex];
                }
            }
        }
        return null;
    }

    public void ActivateRandomBar(int numberOfBars = 1)
    {
        for (int i = 0; i < numberOfBars; i++)
        {
            ActivateRandomBarCoroutine();
        }
    }

    void ActivateRandomBarCoroutine()
    {
        // Passing true starts the search at the highest row index in the chosen column; when
        // nothing is free the result is null and neither a bar nor an effect appears.
        GameObject bar = GetRandomFreeBarInAllColumns(true);
        if (bar)
        {
            bar.SetActive(true);
            var inst = bottomBarPlusExplosion.GetPooledInstance<StandardJuice>();
            inst.transform.position = bar.transform.position;
        }
    }

    internal void SetActiveBars(bool[] activeBottomBars)
    {
        // Expects at least 15 entries, in the same order that GetActiveBars produces.
        for(int i = 0; i < 15; i++){
            rawBottomBars[i].SetActive(activeBottomBars[i]);
        }
    }

    internal bool[] GetActiveBars(){
        bool[] bars = new bool[15];
        for(int i = 0; i < 15; i++){
            bars[i] = rawBottomBars[i].activeInHierarchy;
        }
        return bars;
    }
}
