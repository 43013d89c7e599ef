using UnityEngine;

public class CUBEVALUES : MonoBehaviour
{
    public int rownum;
    public int cubecolor;
    public bool hit_floor;

    void Start()
    {
        hit_floor = false;
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// hit_floor is only cleared in Start, so once set it stays set.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "FLOOR")
        {
            hit_floor = true;
        }
        else
        {
            CUBEVALUES temp_values = col.gameObject.GetComponent<CUBEVALUES>();
            
            // Other objects and cubes one row above or below count as normal contact. With rownum 3,
            // rows 2 and 4 are ignored, while rows 3 or 5 mark it like the floor.
            if (temp_values != null && temp_values.rownum != rownum - 1 && temp_values.rownum != rownum + 1)
            {
                hit_floor = true;
            }
        }
        
    }
    /// <summary>
    /// Triggers mark only the floor; other cubes are not checked here.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "FLOOR")
        {
            hit_floor = true;
        }
    }

    

}
