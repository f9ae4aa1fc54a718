using UnityEngine;
using UnityEngine.UI;

public class StoryStarterDialogue : MonoBehaviour {

    public GameObject canvas;
    public GameObject controller;

    public GameObject startText;

    // Use this for initialization
    void Start () {

        Invoke("EnableMainStory", 2.9f);

        Destroy(this.gameObject, 3);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void EnableMainStory()
    {
        startText.SetActive(false);
        canvas.SetActive(true);
        controller.SetActive(true);
    }
}
