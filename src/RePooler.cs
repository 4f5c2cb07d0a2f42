/*
 * Trigger that sends any game element entering it back to its pool, first releasing a star
 * generator's stars or reparenting a coin, and that destroys the root of anything without a game
 * element.
 */
using UnityEngine;

public class RePooler : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D collision)
    {
        var obj = collision.gameObject;

        if (!obj.activeInHierarchy)
            return;

        // GetComponentInParent also checks the object itself, so most hits resolve here.
        var gameElement = obj.GetComponentInParent<GameElement>();

        if (gameElement == null)
            gameElement = obj.GetComponent<GameElement>();

        if (gameElement != null)
        {
            if (gameElement.type == PrefabEnum.starGenerator)
            {
                gameElement.GetComponent<StarGenerator>().ReleaseStars();
                gameElement = obj.GetComponentInParent<GameElement>();
            }       
            else if (gameElement.type == PrefabEnum.coin)
            {
                gameElement.transform.SetParent(gameElement.Pool.transform);
            }

            gameElement.ReturnToPool();
        }
        else
        {
            Debug.LogWarning("REPOOLER DESTROYING SOMETHING:" + obj.transform.root.gameObject.name + "  because of "+ obj.name);
            Destroy(obj.transform.root.gameObject);
        }
    }
}
