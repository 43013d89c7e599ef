/*
 * Forwards each collision and trigger this ball enters to the assigned Container's BallCollision
 * and BallTrigger methods.
 */
using UnityEngine;






public class Ball : MonoBehaviour
{
    public Container container;

    // Use this for initialization
    void Start()
    {

    }


    void OnCollisionEnter(Collision col)
    {
        container.BallCollision(col);
    }


    void OnTriggerEnter(Collider col)
    {
        container.BallTrigger(col);
    }

    void Update()
    {



    }
}
