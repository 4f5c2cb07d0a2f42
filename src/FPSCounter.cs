using UnityEngine;
using UnityEngine.UI;

// development overlay: frames per second in the display, measured in real time so pause does not change it
public class FPSCounter : MonoBehaviour
{
    public GameObject console;
    public GameObject display;
    public float refreshInterval = 0.5f;

    Text displayText;
    int frames;
    float intervalStart;

    void Start()
    {
        displayText = display.GetComponent<Text>();
        intervalStart = Time.unscaledTime;
    }

    void Update()
    {
        frames++;
        float elapsed = Time.unscaledTime - intervalStart;
        if (elapsed >= refreshInterval)
        {
            displayText.text = (int)(frames / elapsed + 0.5f) + " FPS";
            frames = 0;
            intervalStart = Time.unscaledTime;
        }
    }
}
