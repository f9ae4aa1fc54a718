/*
 * Blinks every object tagged "spark" on and off together, flipping them all four times a second
 * for as long as this component exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpaceSpikeController : MonoBehaviour {

    [SerializeField] private List<GameObject> sparks = new List<GameObject>();

    private bool isSparkOn = true;

    private void Awake()
    {
        // Tagged sparks found at Awake are added to any already assigned in the Inspector.
        sparks.AddRange( GameObject.FindGameObjectsWithTag( "spark" ) );
    }

    // Use this for initialization
    void Start () {
        SparkOnOff();
	}

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// The flag starts true, so the first call from Start hides the sparks. Each call flips the
    /// flag and reschedules itself 0.25 s later through Invoke, which keeps the loop going.
    /// </summary>
    private void SparkOnOff()
    {
        if (isSparkOn)
        {
           
            foreach (GameObject spark in sparks)
            {
                spark.SetActive(false);
            }

        }
        else
        {
            foreach (GameObject spark in sparks)
            {
                spark.SetActive(true);
            }

           

        }

        isSparkOn = !isSparkOn;

        Invoke("SparkOnOff", 1.0f/4);
    }

    private IEnumerator RandomOnOff(GameObject currentSpark, bool currentStatus, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        currentSpark.SetActive(currentStatus);

    }
}
