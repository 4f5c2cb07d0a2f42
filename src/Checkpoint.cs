/*
 * A checkpoint element. When the ball enters it, the ball is held there and GameManager either
 * completes the stage or, at a reward checkpoint, offers a video. After a fully watched video the
 * checkpoint launches a reward burst at itself; after any video it releases the ball, which the
 * point effector keeps in place until the player swipes.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    public CheckpointType type;
    public PointEffector2D pointEffector;
    public RewardLauncher rewardLauncherPrefab;
    public Animator anim;

    bool reached;

    /// <summary>
    /// Pooled checkpoints are re-armed, and the effector GameManager switched off comes back.
    /// </summary>
    void OnEnable()
    {
        reached = false;
        if (pointEffector)
            pointEffector.enabled = true;
    }

    /// <summary>
    /// Reached only once: the ball's collider comes back on inside this trigger after the video.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (reached || col.gameObject.tag != "Player")
            return;

        reached = true;
        if (anim)
            anim.SetTrigger(AnimationTriggers.Reached);

        Ball.instance.CheckpointReached(transform);
        GameManager.instance.ReachedCheckpoint(type, this);
    }

    /// <summary>
    /// The launcher throws its reward and bottom-bar power-ups out from here, then destroys itself.
    /// </summary>
    public void GivePlayerAReward()
    {
        Instantiate(rewardLauncherPrefab, transform.position, Quaternion.identity);
    }

    public void ComeBakcFromVideoReward()
    {
        Ball.instance.ComeBackAfterVideo();
    }
}
