/*
 * On start, sets its own GameObject active unless turnMeOff is set.
 */
using UnityEngine;

public class TurnMeOff : MonoBehaviour {

    public bool turnMeOff = false;

    void Start () {
        gameObject.SetActive(!turnMeOff);
	}
	
}
