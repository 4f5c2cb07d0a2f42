/*
 * A Mill that also draws editor gizmos: a cyan wire circle for each radius in circles and a
 * magenta one for each in irregularCircles, all centred on the mill.
 */
using UnityEngine;

public class MillWithHoles : Mill {

    public float[] circles;
    public float[] irregularCircles;
	
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        for (int i = 0; i < circles.Length; i++) 
        {
            Gizmos.DrawWireSphere(transform.position, circles[i]);
        }

        Gizmos.color = Color.magenta;
        for (int i = 0; i < irregularCircles.Length; i++)
        {
            Gizmos.DrawWireSphere(transform.position, irregularCircles[i]);
        }


    }
}
