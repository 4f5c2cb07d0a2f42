/*
 * Holds the look of one ball skin and copies it onto either a SkinDisplayDummy or a SkinRenderer.
 * It sets colour, an optional sprite and a uniform scale, and swaps in its particle system,
 * replacing any one already attached. SetId picks a random id that no skin in the given SkinDB
 * uses.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TAL/Ball Skin")]
public class BallSkin : ScriptableObject 
{
  [Header("Sprite")]
  public Sprite sprite;
	public bool animated;

  [Header("Particle System")]
  public ParticleSystem pSystem1;
  public ParticleSystem pSystem2;

  [Header("Sorting")]
  public int coinPrice;
  public int diamondPrice;

	[Header("Data Base")]
	public bool hasId;
  public int skinId;
	public bool startsVisible;
	public bool startsUnlcoked;
	public float scaleMultiplier = 1f;
	public Color mainColor = Color.white;
	public Color secondaryColor = Color.white;
	public Color spriteRendererColor = Color.white;
	public bool rotation = true;
	public int minHeight = 100;
  
  public void SetValuesInDummy()
  {
    SkinDisplayDummy dummy = GameObject.FindObjectOfType<SkinDisplayDummy>();

    dummy.spriteRend.color = spriteRendererColor;
    // A null sprite keeps the current sprite, but colour and scale are always overwritten.
    if(sprite)
      dummy.spriteRend.sprite = sprite;
    dummy.spriteRend.transform.localScale = new Vector3(scaleMultiplier, scaleMultiplier, scaleMultiplier);
    // The old system is destroyed before the new one is created, so only one stays attached; with
    // no pSystem1 set, the old one is just removed.
    if(pSystem1)
    {
      if(dummy.ballPSystem1)
      {
        Destroy(dummy.ballPSystem1.gameObject);
      }
      dummy.ballPSystem1 = GameObject.Instantiate(pSystem1, dummy.transform);
      dummy.ballPSystem1.transform.localPosition = new Vector3(0,0,0);
    }
    else if (dummy.ballPSystem1)
    {
      Destroy(dummy.ballPSystem1.gameObject);
    }
  }

  public void SetValuesInSkinRenderer(SkinRenderer skinRend)
  {
    skinRend.rend.color = spriteRendererColor;
    if(sprite)
    {
      skinRend.rend.sprite = sprite;
    }
    skinRend.rend.transform.localScale = new Vector3(scaleMultiplier, scaleMultiplier, scaleMultiplier);
    if(pSystem1)
    {
      if(skinRend.ballPSystem1)
      {
        Destroy(skinRend.ballPSystem1.gameObject);
      }
      skinRend.ballPSystem1 = GameObject.Instantiate(pSystem1, skinRend.transform );
      skinRend.ballPSystem1.transform.localPosition = new Vector3(0,0,0);
    }
    else if (skinRend.ballPSystem1)
    {
      Destroy(skinRend.ballPSystem1.gameObject);
    }
  }

  public void SetId(SkinDB skinDB)
  {
		 int skinsCount = skinDB.ballSkins.Length;
     bool unique = true;
     int newId;

     // Retries until the random id matches no skinId in skinDB; ids start at 1, so a skin whose
     // skinId is still 0 never collides.
     do
     {
       unique = true;
       newId = Random.Range(1, int.MaxValue);
       for (int i = 0; i < skinsCount; i++) 
       {
         if(skinDB.ballSkins[i].skinId == newId)
         {
           unique = false;
         }
       }
     }
     while(!unique);
     this.skinId = newId;
     hasId = true;
  }
}
