/*
 * Counts a level's stars: one to start, one for passing this trigger, and one per enemy kill or
 * preset hitAnEnemy. The end panel receives the total.
 */
using UnityEngine;

public class StarRatingController : MonoBehaviour
{
    public bool wentThrough;
    public bool hitAnEnemy;

    private int totalStars = 1;

    private GameEndPanel gameEndPanel;

    private void Awake()
    {
        gameEndPanel = FindObjectOfType<GameEndPanel>();

    }

    void Start()
    {
        if (hitAnEnemy)
        {
            totalStars++;
        }

  
    }


    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the player's CircleCollider2D counts, and wentThrough limits it to once.
        if (collision.gameObject.tag == "Player" && collision.GetType() == typeof(CircleCollider2D) && !wentThrough)
        {
            wentThrough = true;
            totalStars++;

        }


    }


    public void EnemyKilled()
    {
        hitAnEnemy = true;
        totalStars++;
    }

    public void ShowStarRate()
    {
         //Show Number of stars
        gameEndPanel.ViewStarRating(totalStars);
    }

  

    
}
