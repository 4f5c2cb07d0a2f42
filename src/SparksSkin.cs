/*
 * Asset describing one sparks skin: its effect prefabs, look, prices and the height threshold at
 * which it becomes visible. It copies its first effect prefab onto the preview dummy or onto a
 * skin renderer, and it can give itself a random id not used by any sparks skin in a SkinDB.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[CreateAssetMenu(menuName = "TAL/Sparks Skin")]
public class SparksSkin : ScriptableObject
{
    public int skinId;


    [Header("Sparks")]
    public StandardJuice sparks1;
    public StandardJuice sparks2;
    public Sprite sprite;
    public Material[] materials;
    public AudioClip sound;
    public Color mainColor = Color.white;
    public Color secondaryColor = Color.white;
    public bool randomRotation = true;
    public float rendTime = .11f;
    public float poolTime = .15f;

    [Header("Sorting")]
    public int coinPrice;
    public int diamondPrice;
    /// <summary>
    /// SkinManager shows the skin only once the local high score is strictly greater than this
    /// value.
    /// </summary>
    public int minHeight = 100;
    
    [Header("Data Base")]
    public bool hasId;
    public bool startsVisible;
    public bool startsUnlcoked;
    

    public void SetValuesInDummy()
    {
        SkinDisplayDummy dummy = FindObjectOfType<SkinDisplayDummy>();

        // Only sparks1 is applied; when it is unset, the target's prefab is left as it was.
        if (sparks1)
        {
            dummy.sparksPrefab = sparks1;

        }
    }
    
    public void SetValuesInSkinRenderer(SkinRenderer skinRend)
    {
        if (sparks1)
        {
            skinRend.sparksPrefab = sparks1;
        }
    }

    /// <summary>
    /// Draws random ids in [1, int.MaxValue) until none of the database's sparks skins has that id,
    /// so 0 is never produced. It then records the id and sets hasId.
    /// </summary>
    public void SetId(SkinDB skinDB)
    {
        int skinCount = skinDB.sparksSkin.Length;
        bool notRepeated = true;
        int newId;

        do
        {
            notRepeated = true;
            newId = Random.Range(1, int.MaxValue);

            for (int i = 0; i < skinCount; i++)
            {
                if (skinDB.sparksSkin[i].skinId == newId)
                {
                    notRepeated = false;
                }
            }
        } while (!notRepeated);

        skinId = newId;
        hasId = true;
    }
}
