/*
 * Holds a pickup's visuals and data. UpdateItemProperties copies the icon, colour and item type
 * from itemData onto the renderer and doubleTapItem, so itemData and rend must be assigned before
 * it is called.
 */
using UnityEngine;

public class Item : MonoBehaviour {
    public DoubleTapItem doubleTapItem;
    public ItemType type;
    [HideInInspector]
    public Animator anim;
    public GameObject particles;
    public GameObject playerParticles;
    public ParticleSystem outsideParticles;
    [HideInInspector]
    public Collider2D col;
    public ItemData itemData;
    public SpriteRenderer rend;
    // Use this for initialization
    void Start()
    {
        // These are fetched in Start, so they are unset for code that runs before this object's
        // first frame.
        col = GetComponent<Collider2D>();
        anim = GetComponent<Animator>();
    }

    public void UpdateItemProperties()
    {
        rend.sprite = itemData.icon;
        rend.color = itemData.mainColor;
        this.doubleTapItem = itemData.type;
    }
}
