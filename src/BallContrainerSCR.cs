/*
 * Exposes active_rotation as a public entry point that only calls active_rotating on the assigned
 * Container.
 */
using UnityEngine;

public class BallContrainerSCR : MonoBehaviour
{
    public Container mycontainer;
    public void active_rotation()
    {
        mycontainer.active_rotating();
    }
    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }
}
