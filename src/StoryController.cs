/*
 * Runs a slide-show story. At Start it shows only the first slide and picks one of two button
 * layouts from the screen's height-to-width ratio. Button methods then move a 1-based slide index
 * and show just that slide. EnableDisableButtons, fired by animation, toggles the chosen layout
 * and hides buttons at slide 1 or at a fixed slide for build index 19 or 20.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryController : MonoBehaviour
{
    /// <summary>
    /// Values 0 and 1 also match the indices used for each layout in buttonHolders and skipButtons.
    /// </summary>
    public enum DeviceAspects
    {
        IPAD = 0,
        IPHONE = 1
    }

    public List<GameObject> slides = new List<GameObject>();
    public List<GameObject> buttonHolders = new List<GameObject>();
    public List<GameObject> skipButtons = new List<GameObject>();
    public List<GameObject> allButtons = new List<GameObject>();

    /// <summary>
    /// 1-based: slide n is stored at slides[n - 1].
    /// </summary>
    [SerializeField] private int currentSlide = 1;

    public DeviceAspects currentAspect = DeviceAspects.IPHONE;



    private void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        SetDefaultSlide();
        SetButtonsOnAspect();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void SetDefaultSlide()
    {
        for (int i = 0; i < slides.Count; i++)
        {
            if (i == 0)
            {
                slides[i].SetActive(true);
            }
            else
            {
                slides[i].SetActive(false);
            }

        }
    }

    private void SetButtonsOnAspect()
    {

        float height = Screen.height;
        float width = Screen.width;
        // A 1536-wide, 2048-tall screen gives 1.3333 and picks IPAD, while 1080 by 1920 gives
        // 1.7778 and picks IPHONE.
        var nativeRatio = height / width;

        // Mathf.Approximately allows only a tiny float tolerance, so near-miss ratios fall through
        // to the last branch.
        if (Mathf.Approximately(nativeRatio, 1.33333334f) || Mathf.Approximately(nativeRatio, 1.3339844f))
        {

            buttonHolders[0].SetActive(true);

            buttonHolders[1].SetActive(false);

            skipButtons[0].SetActive(true);

            skipButtons[1].SetActive(false);

            currentAspect = DeviceAspects.IPAD;

        }
        else if (Mathf.Approximately(nativeRatio, 1.77777778f))
        {

            buttonHolders[0].SetActive(false);

            buttonHolders[1].SetActive(true);

            skipButtons[0].SetActive(false);

            skipButtons[1].SetActive(true);

            currentAspect = DeviceAspects.IPHONE;
        }
        else
        {

            // Any other ratio uses the IPHONE layout and logs the ratio it saw.
            buttonHolders[0].SetActive(false);

            buttonHolders[1].SetActive(true);

            skipButtons[0].SetActive(false);

            skipButtons[1].SetActive(true);

            currentAspect = DeviceAspects.IPHONE;

            Debug.Log("unknwn " + nativeRatio);
        }
    }


    /// <summary>
    /// Shows the slide at currentSlide - 1 and hides every other one.
    /// </summary>
    private void ChangeSlide()
    {
        for (int i = 0; i < slides.Count; i++)
        {

            if (currentSlide - 1 == i)
            {
                slides[i].SetActive(true);
            }
            else
            {
                slides[i].SetActive(false);
            }
        }
    }


    /// <summary>
    /// Hiding it first makes ChangeSlide's SetActive(true) a real off-to-on change rather than a
    /// no-op on an active object.
    /// </summary>
    public void ReplayCurrentSlide()
    {
        slides[currentSlide - 1].SetActive(false);
        ChangeSlide();
    }

    public void GoToNextSlide()
    {
        // Moves only while below slides.Count; with 7 slides, slide 7 stays put.
        if (currentSlide >= 1 && currentSlide < slides.Count)
        {
            currentSlide += 1;
            ChangeSlide();
        }
    }

    public void GoToPreviousSlide()
    {
        // Stops at slide 1 and does nothing if currentSlide is outside 1 to slides.Count.
        if (currentSlide > 1 && currentSlide <= slides.Count)
        {
            currentSlide -= 1;
            ChangeSlide();
        }
    }

    public void SkipStory()
    {
        SceneManager.LoadScene(0);
    }


    public void EnableDisableButtons()
    {
        // allButtons holds the IPAD layout's buttons at indices 0, 2 and 4 and the IPHONE layout's
        // at 1, 3 and 5. Each branch toggles its holder and sets its three buttons.
        if (currentAspect == DeviceAspects.IPAD)
        {
            buttonHolders[0].SetActive(!buttonHolders[0].gameObject.activeInHierarchy);

            if (currentSlide == 1)
            {

                allButtons[0].SetActive(false);
                allButtons[2].SetActive(true);
                allButtons[4].SetActive(true);
            }
            else if ((currentSlide == 7 && SceneManager.GetActiveScene().buildIndex == 19) || (currentSlide == 2 && SceneManager.GetActiveScene().buildIndex == 20))
            {
                // Slide 7 in build index 19 and slide 2 in build index 20 hide the layout's third
                // button, as slide 1 hides its first.
                allButtons[0].SetActive(true);
                allButtons[2].SetActive(true);
                allButtons[4].SetActive(false);
            }
            else
            {
                allButtons[0].SetActive(true);
                allButtons[2].SetActive(true);
                allButtons[4].SetActive(true);
            }
        }
        else if (currentAspect == DeviceAspects.IPHONE)
        {
            buttonHolders[1].SetActive(!buttonHolders[1].gameObject.activeInHierarchy);

            if (currentSlide == 1)
            {
                allButtons[1].SetActive(false);
                allButtons[3].SetActive(true);
                allButtons[5].SetActive(true);
            }
            else if ((currentSlide == 7 && SceneManager.GetActiveScene().buildIndex == 19) || (currentSlide == 2 && SceneManager.GetActiveScene().buildIndex == 20))
            {
                allButtons[1].SetActive(true);
                allButtons[3].SetActive(true);
                allButtons[5].SetActive(false);
            }
            else
            {
                allButtons[1].SetActive(true);
                allButtons[3].SetActive(true);
                allButtons[5].SetActive(true);
            }

        }

    }

}
