/*
 * Shows a swipe hint after timeGapBetweenInput seconds without touches or key presses, and hides
 * it whenever input arrives.
 */
using UnityEngine;

public class SwipeIndicatorController : MonoBehaviour {

    public GameObject swipeIndicator;

    private float timeStamp;

    public float timeGapBetweenInput = 5f;

    // Use this for initialization
    void Start()
    {
        timeStamp = Time.time + timeGapBetweenInput;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= timeStamp)
        {
            if ((Input.touchCount == 0) || !Input.anyKeyDown)
            {
                swipeIndicator.SetActive(true);
                timeStamp = Time.time + timeGapBetweenInput;
            }
        
        }

        // This check runs after the timeout check, so input in the same frame hides the hint again
        // and pushes the next deadline out by the full gap.
        if (Input.touchCount > 0 || Input.anyKeyDown)
        {
            timeStamp = Time.time + timeGapBetweenInput;
            swipeIndicator.SetActive(false);
        }
    }
}
