using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel shown when a level ends: its stars, next-level button and world-completion filler.
/// </summary>
public class GameEndPanel : MonoBehaviour
{
    [SerializeField] private List<GameObject> stars = new List<GameObject>();
    [SerializeField] private GameObject nextLevelButton;
    [SerializeField] private Image worldCompletionFiller;

    public void ViewStarRating(int totalStars)
    {
        for (int i = 0; i < stars.Count; i++)
        {
            stars[i].SetActive(i < totalStars);
        }
    }

    public void DisableStarUI()
    {
        foreach (GameObject star in stars)
        {
            star.SetActive(false);
        }
    }

    public void DisableNextLevelButton()
    {
        nextLevelButton.SetActive(false);
    }

    public void UpdateWorldCompletionFiller(float fillAmount)
    {
        worldCompletionFiller.fillAmount = fillAmount;
    }
}
