using System.Collections.Generic;
using UnityEngine;

public class ParallexController : MonoBehaviour
{
    [SerializeField]
    private GameObject[] parallexLayers;

    /// <summary>
    /// Read with the same index as parallexLayers, so it needs at least as many entries; values are
    /// world units per second.
    /// </summary>
    [SerializeField]
    private float[] parallexLayerSpeed;

	[SerializeField]
    private List<GameObject> foregroundWaveLayers = new List<GameObject>();

    [SerializeField]
    private List<float> foregroundLayerSpeed = new List<float>();

    public bool enableParallex = true;

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {
        // Positions change only here, so clearing this leaves every layer where it stands.
        if (enableParallex)
        {
            for (int i = 0; i < parallexLayers.Length; i++)
            {
                // Scaling by deltaTime keeps motion frame-rate independent, and positive speeds
                // move left: speed 2 over 0.5 seconds shifts x by -1, with y and z unchanged.
                parallexLayers[i].transform.position = new Vector3(parallexLayers[i].transform.position.x - parallexLayerSpeed[i] * Time.deltaTime,
                                                                   parallexLayers[i].transform.position.y,
                                                                   parallexLayers[i].transform.position.z);
            }
        }
    }
}
