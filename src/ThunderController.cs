/*
 * Flashes lightning in an endless loop while enabled. Each flash shows the thunder trees and sets
 * the main camera's background to the first colour, then hides the trees and sets the second
 * colour. Two flashes come with random gaps, and then the loop restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThunderController : MonoBehaviour
{

    public List<GameObject> thunderTrees = new List<GameObject>();
    public List<Color> environmentColor = new List<Color>();
    // OnEnable starts the thunder again whenever the object is activated
    void OnEnable()
    {
        StartCoroutine(ThunderOccure());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator ThunderOccure()
    {
        ThunderOn();
        yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));
        ThunderOff();
       
        yield return new WaitForSeconds(Random.Range(0.5f,1.5f));
        ThunderOn();
        yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));
        ThunderOff();
       
        // The integer overload of Random.Range excludes its upper bound, so this pause lasts a
        // whole 1 to 4 seconds.
        yield return new WaitForSeconds(Random.Range(1,5));
        StartCoroutine(ThunderOccure());

    }

    void ThunderOff()
    {
       
        foreach(GameObject tree in thunderTrees)
        {
            tree.SetActive(false);
        }
        Camera.main.backgroundColor = environmentColor[1];
    }

    void ThunderOn()
    {

        foreach (GameObject tree in thunderTrees)
        {
            tree.SetActive(true);
        }
        Camera.main.backgroundColor = environmentColor[0];
    }
}
