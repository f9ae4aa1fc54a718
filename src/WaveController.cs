using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only stores a curve and wave objects assigned in the Inspector.
/// </summary>
public class WaveController : MonoBehaviour
{
    public AnimationCurve aCurve;

    public List<GameObject> waves = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
