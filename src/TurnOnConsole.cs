/*
 * Every fourth ConsoleButton press toggles the FPSCounter's console and display objects together;
 * the first three presses only count.
 */
using UnityEngine;
using UnityEngine.UI;


public class TurnOnConsole : MonoBehaviour {

  
    int count = 0;
    bool active = false;

    public void ConsoleButton(){
        if (count < 3) {
            count++;
        } else {
            active = !active;
            count = 0;
            var fpsCounter = FindObjectOfType<FPSCounter>();
            fpsCounter.console.SetActive(active);
            fpsCounter.display.SetActive(active);
        }
    }
}
