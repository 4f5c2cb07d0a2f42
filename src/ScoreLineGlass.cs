/*
 * Breakable glass that, when hit fast enough, replaces itself with a broken-glass prefab and blows
 * the pieces outward from the contact point. The scale captured in Start makes the pieces match
 * the intact glass.
 */
using UnityEngine;

public class ScoreLineGlass : MonoBehaviour
{
    public GameObject brokenGlassPrefab;
    private GameObject brokenGlassInstance;
    public float force;
    private Vector3 currentInstanceScale;

    public float velocityTreshold;

    public float verticalDownOffset = 0.7f;
    public float verticalUpOffset = 0.7f;

    private void Start()
    {
        currentInstanceScale = transform.localScale;
    }

    private void OnCollisionEnter2D(Collision2D target)
    {
        // The speed checked is the colliding rigidbody's; slower contacts leave the glass whole.
        if (target.rigidbody.velocity.magnitude >= velocityTreshold)
        {
            ExplodeGlass(target.contacts[0].point);
        }
    }

    public void ExplodeGlass(Vector3 position)
    {
        brokenGlassInstance = Instantiate(brokenGlassPrefab, transform.position, transform.rotation);
        ApplyExplosion(brokenGlassInstance.transform, position);
        Destroy(gameObject);
    }

    public void ApplyExplosion(Transform brokenGlassInstance, Vector3 explosionPosition)
    {
        foreach (Transform piece in brokenGlassInstance)
        {
            piece.localScale = currentInstanceScale;
            // Piece offsets in the prefab are scaled by the glass scale so the fragments fill the
            // same area.
            Vector3 scaledPosition = new Vector3(piece.localPosition.x * currentInstanceScale.x, piece.localPosition.y * currentInstanceScale.y, piece.localPosition.z * currentInstanceScale.z);
            piece.localPosition = scaledPosition;

            Rigidbody2D pieceRb = piece.gameObject.GetComponent<Rigidbody2D>();
            Vector2 pos = new Vector2(piece.position.x, piece.position.y);
            Vector2 hit = new Vector2(explosionPosition.x, explosionPosition.y);
            // The direction runs from a point verticalDownOffset below the hit toward the piece,
            // tilted up by verticalUpOffset, so pieces fly up and away from the impact.
            pieceRb.AddForceAtPosition(((pos - (hit - new Vector2(0, verticalDownOffset))) + (Vector2.up * verticalUpOffset)).normalized * force, hit, ForceMode2D.Impulse);
        }
    }
}
