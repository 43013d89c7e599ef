using UnityEngine;

public class SimpleRotator : MonoBehaviour
{
    public float speed = 10.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Speed is in degrees per second around the local Y axis; scaling by deltaTime keeps it
        // independent of frame rate.
        transform.Rotate(new Vector3(0, Time.deltaTime * speed, 0));
    }
}
