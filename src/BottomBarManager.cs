using UnityEngine;

public class BottomBarManager : MonoBehaviour
{
    public static BottomBarManager instance;
    public GameObject[] rawBottomBars = new GameObject[15];

    public float activationDelay;
    public StandardJuice bottomBarPlusExplosion;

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
        int aux = 0;
        for(int y = 0; y < 5; y++)
        {
            for(int x = 0; x < 3; x++)
            {
                bottomBars[y,x] = rawBottomBars[aux];
                aux++;
            }
        }
    }

    GameObject[] GetRow(int v)
    {
        return new GameObject[3]{bottomBars[v,0],bottomBars[v,1],bottomBars[v,2]};
    }
    GameObject[] GetColumn(int v)
    {
        return new GameObject[]{
            bottomBars[0, v],
            bottomBars[1, v],
            bottomBars[2, v],
            bottomBars[3, v],
            bottomBars[4, v]
            };
    }

    GameObject GetRandomFreeBarInAllColumns(bool fromBottomToTop = false)
    {
        if(!IsAnyBarFree())
        {
            return null;
        }
        
        GameObject target = null;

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

    GameObject GetFreeBarInColumn(int v, bool fromBottomToTop = false)
    {
        int rows = 5;

        GameObject[] column = GetColumn(v);

        if (fromBottomToTop)
        {
            for (int i = rows - 1; i >= 0; i--)
            {
                if (!bottomBars[i, v].activeInHierarchy)
                {
                    return bottomBars[i, v];
                }
            }
        }
        else
        {
            for (int i = 0; i < rows; i++)
            {
                if (!bottomBars[i, v].activeInHierarchy)
                {
                    return bottomBars[i, v];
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
