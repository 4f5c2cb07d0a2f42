/*
 * Marks a spot inside a pattern and spawns the pooled game element chosen for it, either on its
 * own Start or when PatternManager places the pattern. The spawn keeps the spot's offset from the
 * pattern root and mirrors that offset and the element's rotation or scale when the pattern is
 * flipped. It then runs the extra setup that star generators, reward spawners and speed zones
 * need.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
 using UnityEngine.Playables;

[Serializable]
public class Position : MonoBehaviour
{
    [HideInInspector]
    public static bool prefabsAssigned = false;

    [HideInInspector]
    public PrefabEnum prefab;
    [HideInInspector]
    public Boolean randomPowerUpSelector;
    [HideInInspector]
    public PrefabEnum[] powerUps;
    public GameElementsDB gameElementsDb;
    [HideInInspector]
    public GameObject obj;

    /// <summary>
    /// Element resolved by SetPrefab; spawning looks the element up again from prefab.
    /// </summary>
    [HideInInspector]
    public GameElement selectedPrefab;
    private const string path = "Primitives/";

    [Header("Enums")]
    [HideInInspector] public PrefabTypeEnum prefabType;
    [HideInInspector] public ObstaclesEnum obstaclesEnum;
    [HideInInspector] public GunsEnum gunsEnum;
    [HideInInspector] public GatesEnum gatesEnum;
    [HideInInspector] public MillsEnum millsEnum;
    [HideInInspector] public RewardsEnum rewardsEnum;
    [HideInInspector] public PowerUpsEnum powerUpsEnum;
    [HideInInspector] public SpearsEnum spearsEnum;
    [HideInInspector] public GlassEnum glassEnum;
    [HideInInspector] public SpecialsEnum specialsEnum;
    [HideInInspector] public BlackHoles blackHolesEnum;
    [HideInInspector] public HingesEnum hingesEnum;
    [HideInInspector] public MinesEnum minesEnum;
    [HideInInspector] public TrackersEnum trackersEnum;

    [HideInInspector]
    public PooledObject onlyChild;

    /// <summary>
    /// Chance that a spawn happens; at 1 it always spawns, because Random.value never exceeds 1.
    /// </summary>
    [Range(0f, 1f)]
    public float probability = 1f;

    /// <summary>
    /// Child objects are destroyed first, then the element is spawned with default arguments, so
    /// the root height is derived from this transform.
    /// </summary>
    void Start()
    {
        DestroyEditorPositions();
        FillPositions();
    }
    public void SetTypePrefab(PrefabTypeEnum prefabType)
    {
        this.prefabType = prefabType;
    }

    void FillPositions()
    {
        InstatntiateGameObjectPrefab();
    }

    /// <summary>
    /// totalHeightOffset is the height of the pattern root, and flips mirror this spot around it;
    /// anything below 0.01 counts as missing and is replaced by world y minus local y.
    /// </summary>
    public void InstatntiateGameObjectPrefab(float totalHeightOffset = 0, bool fromPatternManager = false,
        bool patternXFlip = false, bool patternYFlip = false, float height = 0)
    {
        // the first condition is for the optimization cause when we create positions or patterns
        // the minor dist from the pos to the root w
        if (totalHeightOffset < 0.01f)
            totalHeightOffset = this.transform.position.y - this.transform.localPosition.y;

        // Skips the whole spawn with chance 1 - probability, before any pool object is taken.
        if (UnityEngine.Random.value > probability) return;

        // The element database is found through the scene's PatternManager the first time it is
        // needed.
        if (gameElementsDb == null)
            gameElementsDb = FindObjectOfType<PatternManager>().db;

        GameElement prefab = gameElementsDb.GetObjectFromEnum(this.prefab);
        var prefabPooled = prefab.GetPooledInstance<GameElement>();

        if (prefabPooled == null)
        {
            print("null element: " + this.gameObject.name);
        }

        // X mirrors around 4.5, where PatternManager places pattern roots, so x 2 becomes 7; Y
        // adds the local height to the root or subtracts it, so local 3 under a root at 108 lands
        // at 111, or at 105 when flipped.
        prefabPooled.transform.position = new Vector3(       
                    patternXFlip ? 9 - transform.position.x : transform.position.x,
                    patternYFlip ? totalHeightOffset - transform.localPosition.y : totalHeightOffset + transform.localPosition.y,
                    transform.position.z);

        // Rotation and scale are set after the position and before the type-specific setup below.
        prefabPooled.transform.localScale = prefab.transform.localScale;
        ApplySymmetry(patternXFlip, patternYFlip, prefabPooled);

        if (prefabPooled.type == PrefabEnum.starGenerator)
        {
            var starGenerator = prefabPooled.GetComponent<StarGenerator>();
            var starGeneratorPosition = this.GetComponent<StarGeneratorPosition>();
            starGeneratorPosition.SetStarGeneratorValues(starGenerator);
            starGenerator.OnEnableByPosition();
        } else if (prefabPooled.type == PrefabEnum.rewardSpawner)  {
            var rewardSpawner = prefabPooled.GetComponent<InGameRewardSpawner>();
            rewardSpawner.OnEnableByPosition();
        } else if (prefabPooled.type == PrefabEnum.speedZone)
        {
            var speedZone = prefabPooled.GetComponent<SpeedZone>();
            speedZone.SetParticlesStartRotation();
        }
    }

    /// <summary>
    /// Only a single-axis flip consults the element's own symmetry setting; a double flip always
    /// turns x and y by 180 degrees, and no flip copies this spot's rotation. ZRotate on an X flip
    /// mirrors the z angle, so 30 becomes 150.
    /// </summary>
    void ApplySymmetry(bool patternXFlip , bool patternYFlip , GameElement element)
    {
        if (patternXFlip && !patternYFlip)
        {
            if (element.xSymmetry == XSymmetry.Flip)
            {
                // The negated value is taken from the world scale and written as local scale.
                var scale = element.transform.lossyScale;
                element.transform.localScale = new Vector3(scale.x * -1, scale.y, scale.z);
            }
            else if (element.xSymmetry == XSymmetry.Rotate)
            {
                var rot = this.transform.rotation.eulerAngles;
                element.transform.rotation = Quaternion.Euler(rot.x, rot.y+180, rot.z);
            }
            else if (element.xSymmetry == XSymmetry.FlipIndependent)
            {
                element.transform.rotation = this.transform.rotation;
            } else if (element.xSymmetry == XSymmetry.ZRotate)
            {
                var rot = this.transform.rotation.eulerAngles;
                element.transform.rotation = Quaternion.Euler(rot.x, rot.y, 180 - rot.z);
            }
        }
        else if (!patternXFlip && patternYFlip)
        {
            if (element.ySymmetry == YSymmetry.Flip)
            {
                var scale = element.transform.lossyScale;
                element.transform.localScale = new Vector3(scale.x, scale.y * -1, scale.z);
            }
            else if (element.ySymmetry == YSymmetry.Rotate)
            {
                var rot = this.transform.rotation.eulerAngles;
                element.transform.rotation = Quaternion.Euler(rot.x+180, rot.y, rot.z);
            }
            else if (element.ySymmetry == YSymmetry.FlipIndependent)
            {
                element.transform.rotation = this.transform.rotation;
            }
            else if (element.ySymmetry == YSymmetry.ZRotate)
            {
                var rot = this.transform.rotation.eulerAngles;
                element.transform.rotation = Quaternion.Euler(rot.x, rot.y, rot.z + 180);
            }
        } else if (patternXFlip && patternYFlip)
        {
            var rot = this.transform.rotation.eulerAngles;
            element.transform.rotation = Quaternion.Euler(rot.x+180, rot.y+180, rot.z);
        } else
        {
            element.transform.rotation = this.transform.rotation;
        }
    }

    /// <summary>
    /// Returns the pooled child to its pool when this spot is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        if (onlyChild)
        {
            onlyChild.ReturnToPool();
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so indexing children by a fixed count still
    /// reaches each one.
    /// </summary>
    void DestroyEditorPositions()
    {
        var childs = transform.childCount;
        for (var i = 0; i < childs; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// The same value is a no-op; otherwise the element is resolved and the object renamed to the
    /// element's text, with " (GameElement)" removed, plus _POS.
    /// </summary>
    public virtual void SetPrefab(PrefabEnum prefab)
    {
        if (prefab == this.prefab)
            return;

        this.prefab = prefab;

        if (gameElementsDb == null)
            gameElementsDb = FindObjectOfType<PatternManager>().db;

        this.selectedPrefab = gameElementsDb.GetObjectFromEnum(prefab);
        this.gameObject.name = this.selectedPrefab.ToString().Replace(" (GameElement)", string.Empty) + "_POS";
    }
}
