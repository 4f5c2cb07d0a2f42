/*
 * Turns a single-touch swipe into an impulse on the ball's rigidbody. Update records the touch
 * position on Began and on Ended, then DoSwipeOrTap measures the swipe in screen-relative units
 * and picks a force. Swipes up to f0 are ignored; longer ones scale swipeForce either by a
 * quadratic formula when computeForce is set, or by stepped bands bounded by f1 to f5.
 */
using UnityEngine;

public class SimpleBallControl : MonoBehaviour
{
    Vector2 initialInputPosition;
    float initalInputTime;

    Vector2 finalInputPosition;
    float finalInputTime;

    public float f0, f1, f2, f3, f4, f5;
    public float swipeForce;

    public Rigidbody2D rb;

    public bool computeForce = true;

    private void Update()
    {
        CheckSwipeInput();
    }

    private void CheckSwipeInput()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read; any other fingers are ignored.
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                initialInputPosition = touch.position;
                initalInputTime = Time.time;
            }

            if (touch.phase == TouchPhase.Ended)
            {
                finalInputPosition = touch.position;
                finalInputTime = Time.time;
                DoSwipeOrTap();
            }
        }
    }

    private void DoSwipeOrTap()
    {

        Vector3 vec = finalInputPosition - initialInputPosition;

        // Positions are divided by the screen size and weighted 0.9 across and 1.6 up, so a
        // full-width swipe measures 0.9 and a full-height one 1.6 at any resolution.
        Vector3 initPosRelative = new Vector2((initialInputPosition.x * 0.9f) / Camera.main.pixelWidth,
                                              (initialInputPosition.y * 1.6f) / Camera.main.pixelHeight);
        Vector3 finalPosRelative = new Vector2((finalInputPosition.x * 0.9f) / Camera.main.pixelWidth,
                                               (finalInputPosition.y * 1.6f) / Camera.main.pixelHeight);
        float dist = (finalPosRelative - initPosRelative).magnitude;

        
        if (computeForce)
        {
            // Swipes of at most f0 count as taps and apply no force.
            if (dist <= f0)
            {
                return;
            }
            if (dist > f0 && dist <= f1)
            {
                rb.AddForceAtPosition(vec.normalized * swipeForce, transform.position, ForceMode2D.Impulse);
            }
            else
            {
                // The multiplier beyond f1 for dist 0.5 is 0.774 + 1.2407 + 0.0735, about 2.09
                // times swipeForce.
                float force = .774f + 2.4814f * dist + 0.2941f * dist * dist;
                rb.AddForceAtPosition(vec.normalized * swipeForce * force, transform.position, ForceMode2D.Impulse);
            }
        }
        else
        {
            if (dist <= f0)
            {
                return;
            }
            if (dist > f0 && dist <= f1)
            {
                rb.AddForceAtPosition(vec.normalized * swipeForce, transform.position, ForceMode2D.Impulse);
            }

            else if (dist > f1 && dist <= f2)
            {
                // Each further band adds half of swipeForce, up to 3.5 times beyond f5; the band
                // tests rely on f0 through f5 increasing.
                rb.AddForceAtPosition(vec.normalized * swipeForce * 1.5f, transform.position, ForceMode2D.Impulse);
            }
            else if (dist > f2 && dist <= f3)
            {
                rb.AddForceAtPosition(vec.normalized * swipeForce * 2f, transform.position, ForceMode2D.Impulse);
            }
            else if (dist > f3 && dist <= f4)
            {
                rb.AddForceAtPosition(vec.normalized * swipeForce * 2.5f, transform.position, ForceMode2D.Impulse);
            }
            else if (dist > f4 && dist <= f5)
            {
                rb.AddForceAtPosition(vec.normalized * swipeForce * 3f, transform.position, ForceMode2D.Impulse);
            }
            
            else if (dist > f5)
            {
                rb.AddForceAtPosition(vec.normalized * swipeForce * 3.5f, transform.position, ForceMode2D.Impulse);
            }
            
        }
        
    }
}
