/*
 * Activates the assigned tutorial object when this component starts.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

    public GameObject tut;
	void Start () {
        tut.SetActive(true);
	}
}
