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
        if (target.rigidbody.velocity.magnitude >= velocityTreshold)
        {
            ExplodeGlass(target.contacts[0].point);
        }
    }

    public void ExplodeGlass(Vector3 position)
    {
        brokenGlassInstance = Instantiate(brokenGlassPrefab, transform.position, transform.rotation);
        Vector3 explosionPos = position;

        ApplyExplosion(brokenGlassInstance.transform, explosionPos);
        Destroy(gameObject);
    }

    public void ApplyExplosion(Transform brokenGlassInstance, Vector3 col)
    {
        foreach (Transform t in brokenGlassInstance)
        {
            t.localScale = currentInstanceScale;
            Vector3 colScale = new Vector3(t.localPosition.x * currentInstanceScale.x, t.localPosition.y * currentInstanceScale.y, t.localPosition.z * currentInstanceScale.z);
            t.localPosition = colScale;

            Rigidbody2D r = t.gameObject.GetComponent<Rigidbody2D>();
            Vector2 pos = new Vector2(t.position.x, t.position.y);
            Vector2 hit = new Vector2(col.x, col.y);
            r.AddForceAtPosition(((pos - (hit - new Vector2(0, verticalDownOffset))) + (Vector2.up * verticalUpOffset)).normalized * force, hit, ForceMode2D.Impulse);
        }
    }
}
