/*
 * Asset describing a trail skin: a trail prefab, particle prefabs, colors and prices. It applies
 * itself to either the preview dummy or a SkinRenderer by destroying any existing trail or first
 * particle system and parenting a fresh copy at local origin. SetId assigns a random id that no
 * trail skin in the SkinDB already holds.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TAL/Trail Skin")]
public class TrailSkin : ScriptableObject
{
    public int skinId;

    [Header("Trail")]
    public TrailRenderer trail;
    public int trailLength;
    public AnimationCurve widthCurve;
    public Gradient colorGradient;
    public Material[] materials;

    [Header("Particle Systems")]
    public ParticleSystem pSystem1;
    public ParticleSystem pSystem2;
    public Color[] colors = new Color[] { Color.white, Color.white, Color.white, Color.white, Color.white, };
    public int minHeight = 100;

    [Header("Sorting")]
    public int coinPrice;
    public int diamondPrice;

    [Header("Data Base")]
    public bool hasId;
    public bool startsVisible;
    public bool startsUnlcoked;
    public string priceString;

    public void SetValuesInDummy()
    {
        // FindObjectOfType returns null when no active dummy exists, and the field accesses below
        // would then throw.
        SkinDisplayDummy dummy = FindObjectOfType<SkinDisplayDummy>();

        //TRAIL
        if (trail)
        {
            if(dummy.trailRend != null)
            {
                // Destroy only takes effect at the end of the frame, but the field is reassigned
                // at once, so nothing keeps pointing at the old copy.
                Destroy(dummy.trailRend.gameObject);
            }
            dummy.trailRend = Instantiate(trail, dummy.transform);
            dummy.trailRend.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (dummy.trailRend != null)
        {
            // Without a trail the old one is removed; the field then holds a destroyed object,
            // which Unity's null check treats as null.
            Destroy(dummy.trailRend.gameObject);
        }

        //PSYS1
        if (pSystem1)
        {
            if (dummy.trailPSystem1 != null)
            {
                Destroy(dummy.trailPSystem1.gameObject);
            }
            dummy.trailPSystem1 = Instantiate(pSystem1, dummy.transform);
            dummy.trailPSystem1.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (dummy.trailPSystem1 != null)
        {
            Destroy(dummy.trailPSystem1.gameObject);
        }
    }

    /// <summary>
    /// Same replacement as SetValuesInDummy, aimed at the given SkinRenderer; pSystem2 and the
    /// colors are not applied here.
    /// </summary>
    public void SetValuesInSkinRenderer(SkinRenderer skinRend)
    {
        //TRAIL
        if (trail)
        {
            if (skinRend.trailRend != null)
            {
                Destroy(skinRend.trailRend.gameObject);
            }
            skinRend.trailRend = Instantiate(trail, skinRend.transform);
            skinRend.trailRend.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (skinRend.trailRend != null)
        {
            Destroy(skinRend.trailRend.gameObject);
        }

        //PSYS1
        if (pSystem1)
        {
            if (skinRend.trailPSystem1 != null)
            {
                Destroy(skinRend.trailPSystem1.gameObject);
            }
            skinRend.trailPSystem1 = Instantiate(pSystem1, skinRend.transform);
            skinRend.trailPSystem1.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (skinRend.trailPSystem1 != null)
        {
            Destroy(skinRend.trailPSystem1.gameObject);
        }
    }

    public void SetId(SkinDB skinDB)
    {
        int arrayLength = skinDB.trailSkins.Length;
        bool notRepeated = true;

        int newId;
        do
        {
            notRepeated = true;
            // The integer upper bound is exclusive, so ids fall from 1 to int.MaxValue - 1 and 0
            // is never drawn. The loop redraws until no trail skin in the database holds the id.
            newId = Random.Range(1, int.MaxValue);

            for (int i = 0; i < arrayLength; i++)
            {
                if(skinDB.trailSkins[i].skinId == newId)
                {
                    notRepeated = false;
                    break;
                }
            }
        } while (!notRepeated);

        skinId = newId;
        hasId = true;
    }
}
