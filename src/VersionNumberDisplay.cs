/*
 * Starts blank; every third VersionButton press toggles the label between empty and "v" followed
 * by Application.version, and the count then restarts.
 */
using UnityEngine;
using UnityEngine.UI;


public class VersionNumberDisplay : MonoBehaviour {

    public Text display;
    int count = 0;
    bool active = false;

    void Start() {
        display.text = string.Empty;
    }

    public void VersionButton() {
        count++;

        if (count == 3) {
            active = !active;
            if (active) {
                display.text = "v" + Application.version;
            } else {

                display.text = string.Empty;
            }
            count = 0;
        }
    }

}
