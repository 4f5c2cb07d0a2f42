using UnityEngine;

public class GameUICanvas : MonoBehaviour {

    // Use this for initialization
    void Start() {
        GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
    }

}
