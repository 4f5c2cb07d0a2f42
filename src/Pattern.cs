/*
 * Describes one pooled level section: its category, id, difficulty range, symmetry, height, repeat
 * rules and checkpoint or reward video flags. On Awake it builds a child trigger that covers the
 * section's width and height and positions the pattern's own BoxCollider2D. In the editor it draws
 * outline boxes colored by section kind. Ids come either from the object's name or from the
 * pattern database's next free id.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class Pattern : PooledObject
{
    public PatternCategory category; //Defines the level part of the pattern
    public int id;  //Id of the pattern
    [HideInInspector]
    public Position[] positions;    //All game element's posiitons

    [Header("Difficulty")]

    public bool transladtedFromLegacyDiffSystem;
    public int difficulty;


    /// <summary>
    /// Max diff the patter can have when false =1, 
    /// means from difficulty 0 to 1 
    /// </summary>
    public int maxDifficulty;     //Which difficulties can use this pattern ( / SET MANUALLY)


 
    [Header("Symmetry")]
    public bool XSymmetry;  //Symmetry on X-axis ( / SET MANUALLY)
    public bool YSymmetry;  //Symmetry on Y-axis( / SET MANUALLY)

    [Header("Height")]
    public float patternHeight;     //Vertical length ( / SET MANUALLY)
    public float yOffset;   //below the ground(0)

    [Header("Repeatability")]
    public bool isRepeatable;     //Can this pattern repeat itself ( / SET MANUALLY)
    public int maxRepeats;  //Max repeats (counted with pool if IsRepeatable) ( / SET MANUALLY)
    public bool allowLaterUse;  //Allowed to spawn later(if not already enough repeats) ( / SET MANUALLY)

    public bool checkpoint;

    public bool rewardVideo;

    /// <summary>
    /// Grid step for placing elements; the selected-gizmo boxes are this same 0.65 taller and
    /// shorter than the pattern.
    /// </summary>
    public const float xSnap = 0.65f;

    public const float ySnap = 0.65f;


    [Header("Pattern")]
    public bool active = true;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    /// <summary>
    /// Green marks a checkpoint, yellow a reward video and red anything else; checkpoint wins when
    /// both are set. The box is 9 units wide and centred yOffset above the pattern's origin.
    /// </summary>
    void OnDrawGizmos()
    {
        if (checkpoint)
            Gizmos.color = Color.green;
        else
            if (rewardVideo)
            Gizmos.color = Color.yellow;
        else
            Gizmos.color = Color.red;

        Gizmos.DrawWireCube(transform.position + new Vector3(0, yOffset, 0), new Vector3(9, patternHeight, 0.001f));
    }

    /// <summary>
    /// Draws an outer and an inner box: 9.4 and 8.6 wide, and 0.65 taller and shorter than the
    /// pattern.
    /// </summary>
    public void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(transform.position + new Vector3(0, yOffset, 0), new Vector3(9.4f, patternHeight + 0.65f, 0.001f));
        Gizmos.DrawWireCube(transform.position + new Vector3(0, yOffset, 0), new Vector3(8.6f, patternHeight - 0.65f, 0.001f));
    }
    Collider2D patternTrigger;
    GameObject playerTriggerObject;
    BoxCollider2D playerTrigger;
    void Awake()
    {
        InitializeTriggerValues();
    }
    /// <summary>
    /// The child object is created only once, and later calls just resize it, so this can be run
    /// again after patternHeight or yOffset change. The child trigger is centred at yOffset, while
    /// SetPatternValues puts the centre of the pattern's own collider half a height higher. With
    /// height 10 and yOffset 0, the child spans -5 to 5 and the own collider is centred at 5.
    /// </summary>
    public void InitializeTriggerValues()
    {
        if (!playerTriggerObject)
        {
            playerTriggerObject = new GameObject();
            playerTriggerObject.transform.parent = this.gameObject.transform;
            playerTriggerObject.transform.localPosition = Vector3.zero;
            playerTriggerObject.layer = Layers.PatternDisplay;

            if (!playerTrigger)
            {
                playerTrigger = new BoxCollider2D();
            }
            playerTrigger = playerTriggerObject.AddComponent<BoxCollider2D>();
            playerTrigger.isTrigger = true;
        }

        playerTrigger.size = new Vector2(9, patternHeight);
        playerTrigger.offset = new Vector2(0, yOffset);


        SetPatternValues();
    }

    void SetPatternValues()
    {
        if (!patternTrigger)
        {
            patternTrigger = GetComponent<BoxCollider2D>();
        }


        patternTrigger.offset = new Vector2(0, patternHeight / 2 + yOffset);
    }


    
    /// <summary>
    /// Parses the id from a name such as p_12 or pat_12; if anything but digits remains after the
    /// prefix is removed, Convert.ToInt32 throws a FormatException.
    /// </summary>
    public void SetId()
    {
        Id = Convert.ToInt32(gameObject.name.Replace("pat_", string.Empty).Replace("p_", string.Empty));
    }

    /// <summary>
    /// Also strips the (Clone) suffix that Unity adds to instantiated copies, so p_12(Clone) gives
    /// 12.
    /// </summary>
    public void SetCloneId()
    {
        Id = Convert.ToInt32(gameObject.name.Replace("pat_", string.Empty).Replace("p_", string.Empty).Replace("(Clone)",string.Empty));
    }

    /// <summary>
    /// Uses the first TALPatternDB found among loaded objects, assets included, so at least one
    /// must exist; the object is then renamed pat_ followed by the new id.
    /// </summary>
    public void GetNextAvailableId()
    {
        id = Resources.FindObjectsOfTypeAll<TALPatternDB>()[0].GetNextAvailableId();
        name = "pat_" + id;
    }

}
