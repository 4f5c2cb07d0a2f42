/*
 * An on-screen item button: shown once its item is unlocked, it uses the item when pressed and
 * grows briefly when its passive item is spent and its cooldown starts.
 */
using System.Collections;
using UnityEngine;

public class ItemButton : MonoBehaviour
{
    public DoubleTapItem item;
    public float growScale = 1.3f;
    public float growTime = 0.3f;

    Vector3 baseScale;
    Coroutine growing;

    void Awake()
    {
        baseScale = transform.localScale;
    }

    /// <summary>
    /// Wired to the UI Button's onClick.
    /// </summary>
    public void Press()
    {
        Ball.instance.itemsAndPowerUpsController.UseDoubleTapItem(item);
    }

    public void Refresh()
    {
        gameObject.SetActive(ItemsAndPowerUpsController.GetItemRank(item) > 0);
    }

    public void Grow()
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (growing != null)
            StopCoroutine(growing);
        growing = StartCoroutine(GrowAndShrink());
    }

    /// <summary>
    /// The scale rises to growScale and back along half a sine wave.
    /// </summary>
    IEnumerator GrowAndShrink()
    {
        float start = Time.time;
        while (Time.time < start + growTime)
        {
            float k = (Time.time - start) / growTime;
            transform.localScale = baseScale * (1f + (growScale - 1f) * Mathf.Sin(k * Mathf.PI));
            yield return null;
        }
        transform.localScale = baseScale;
        growing = null;
    }
}
