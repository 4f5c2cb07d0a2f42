/*
 * Trigger that releases a star generator's stars and pools it, destroying the root object of
 * anything with no game element above it.
 */
using UnityEngine;

public class StarGeneratorRepooler : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D collision)
    {
        var obj = collision.transform.gameObject;
        var gameElement = obj.GetComponentInParent<GameElement>();

        if (gameElement)
        {
            gameElement.GetComponent<StarGenerator>().ReleaseStars();
            gameElement.ReturnToPool();
        }
        else
        {
            Destroy(obj.transform.root.gameObject);
        }
    }
}
