/*
 * Dresses the player's ball in the skins selected in Change Skin (the twin of SkinDisplayDummy in
 * that scene): the ball skin's sprite and particles, the trail skin's trail and particles and the
 * sparks skin's collision sparks. A saved id missing from the SkinDB falls back to its first skin.
 */
using UnityEngine;

public class SkinRenderer : MonoBehaviour
{
    public static SkinRenderer instance;

    public SkinDB skinDb;

    public SpriteRenderer rend;
    public ParticleSystem ballPSystem1;
    public TrailRenderer trailRend;
    public ParticleSystem trailPSystem1;
    public StandardJuice sparksPrefab;

    /// <summary>
    /// The ball skin in use, whose colours ColorElement applies.
    /// </summary>
    public BallSkin referenceBallSkin;

    /// <summary>
    /// Skins go on in Awake, before any ColorElement reads referenceBallSkin.
    /// </summary>
    void Awake()
    {
        instance = this;

        SkinIds ids = SaveLoadManager.GetPreviouslySelectedSkins();

        BallSkin ballSkin = skinDb.GetBallSkinById(ids.ballSkinId);
        if (!ballSkin)
            ballSkin = skinDb.ballSkins[0];

        TrailSkin trailSkin = skinDb.GetTrailSkinById(ids.trailSkinId);
        if (!trailSkin)
            trailSkin = skinDb.trailSkins[0];

        SparksSkin sparksSkin = skinDb.GetSparksSkinById(ids.sparksSkinId);
        if (!sparksSkin)
            sparksSkin = skinDb.sparksSkin[0];

        ballSkin.SetValuesInSkinRenderer(this);
        trailSkin.SetValuesInSkinRenderer(this);
        sparksSkin.SetValuesInSkinRenderer(this);
        referenceBallSkin = ballSkin;
    }

    /// <summary>
    /// The ball plays sparksPrefab on its collisions.
    /// </summary>
    void Start()
    {
        if (sparksPrefab)
            Ball.instance.sparks = sparksPrefab;
    }
}
