using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spins each blade in place about the Z axis, with no translation.
/// </summary>
public class WindmillRotationControl : MonoBehaviour
{
    public List<GameObject> fanBlades = new List<GameObject>();
    public float fanSpeed = 5;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(fanBlades!=null)
        {
            foreach (GameObject fanBlade in fanBlades)
            {
                // The step is per frame: a fanSpeed of 5 at 60 fps turns 300 degrees per second.
                fanBlade.transform.RotateAround(fanBlade.transform.position, Vector3.forward, fanSpeed);
            }
        }
       
    }
}
