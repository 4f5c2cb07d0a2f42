using UnityEngine;

public class ballPointer : MonoBehaviour {

    public GameObject ball;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        ChangePosition();
    }

    void ChangePosition()
    {
        Vector2 direction = new Vector2(Input.acceleration.x, 1).normalized;
        Vector3 pos = new Vector3(ball.transform.position.x + direction.x, ball.transform.position.y + (1 - Mathf.Abs(direction.x)), 0);
        this.transform.position = pos;
    }

}
