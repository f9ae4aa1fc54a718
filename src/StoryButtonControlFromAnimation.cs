/*
 * Relays an animation event to the "Story Controller" object, so a clip can toggle the story
 * buttons at a chosen frame.
 */
using UnityEngine;

public class StoryButtonControlFromAnimation : MonoBehaviour
{

    private StoryController storycontroller;


    private void Awake()
    {
        storycontroller = GameObject.Find("Story Controller").GetComponent<StoryController>();
    }



    // Update is called once per frame
    void Update()
    {

    }







    // ANIMATION EVENT

    public void EnableDisableButtonsFromAnimation()
    {
        storycontroller.EnableDisableButtons();

    }
}
