using UnityEngine;

//Use this to set the camera to scale with the aspect ratio. Any device with wider aspect ratio will see pieces of the background.
//to compensate, activate every thing that is suposed to be within the game area and the veiwport camera.
public class CameraScaler : MonoBehaviour
{
    public GameObject viewPortCamera;
    public GameObject borderCanvas;

    void Start()
    {
        float devWidth = 9;
        float devHeight = 16;

        float wantedRatio = devWidth / devHeight;

        float currentRatio = (float)Screen.width / Screen.height;

        //Narrow Devices
        if (currentRatio <= wantedRatio)
        {
            viewPortCamera.SetActive(true);

            Camera camera = GetComponent<Camera>();
            float scaleHeight = currentRatio / wantedRatio;
            Rect rect = camera.rect;
            rect.width = 1f;
            rect.height = scaleHeight;
            rect.x = 0f;
            rect.y = (1f - scaleHeight) / 2f;
            camera.rect = rect;

            borderCanvas.SetActive(false);
        }
    }
}
