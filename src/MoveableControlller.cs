/*
 * Moves an object back and forth between two marker transforms, either horizontally or vertically,
 * and can spin it as it goes. When the object neither rotates nor opts out, its parent also plays
 * a looping squash animation. Each frame, Update runs the rotation, then DirectionHandler, which
 * flips positiveDirection at an end point, then MovementHandler, which steps the object toward the
 * opposite point. DeathSentence sets the DEATH state, reports the kill to StarRatingController and
 * schedules destruction; until then Update only drops the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveableControlller : MonoBehaviour
{
    private enum Directions {
        HORIZONTAL,
        VERTICLE,
        DEATH
    }
    /// <summary>
    /// The object actually moved, flipped and rotated; its parent is the one that gets squashed.
    /// </summary>
    [SerializeField] GameObject moveable;
    [SerializeField] bool isRotatingObject;
    [SerializeField] bool notSquishing;
    /// <summary>
    /// End markers: while positiveDirection is true the object heads from point1 toward point2,
    /// otherwise it heads back.
    /// </summary>
    [SerializeField] Transform point1;
    [SerializeField] Transform point2;
    [SerializeField] Directions currentDirection = Directions.HORIZONTAL;
    [SerializeField] float rotatingSpeed = 1.0f;
    [SerializeField] float speed = 5.0f;
    /// <summary>
    /// For rotating objects this also sets the spin: true rotates about negative z, false about
    /// positive z.
    /// </summary>
    [SerializeField] bool positiveDirection = true;
    [SerializeField] float dropDeadSpeed = 20f;

    void Awake()
    {
        
    }

    void Start()
    {
        if (!isRotatingObject && !notSquishing) {
            StartCoroutine(SquishyAnimation());
        }
    }

    void Update()
    {
        if (currentDirection != Directions.DEATH)
        {
            RotationHandler();
            DirectionHandler();
            MovementHandler();
        }
        else if (currentDirection == Directions.DEATH){
            DeathHandler();
        }
    }

    /// <summary>
    /// Steps the parent's y scale through 1.0, 0.9, 0.8, 0.7, 0.8, 0.9 and 1.1 at 0.04 s intervals,
    /// about 0.28 s per cycle. It then starts itself again as a new coroutine, so the loop runs for
    /// as long as the object lives.
    /// </summary>
    IEnumerator SquishyAnimation() {
        float timeGap = 0.04f;

        GameObject moveableRoot = moveable.transform.parent.gameObject;

        moveableRoot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); yield return new WaitForSeconds(timeGap);
        moveableRoot.transform.localScale = new Vector3(1.0f, 0.9f, 1.0f); yield return new WaitForSeconds(timeGap);
        moveableRoot.transform.localScale = new Vector3(1.0f, 0.8f, 1.0f); yield return new WaitForSeconds(timeGap);
        moveableRoot.transform.localScale = new Vector3(1.0f, 0.7f, 1.0f); yield return new WaitForSeconds(timeGap);
        moveableRoot.transform.localScale = new Vector3(1.0f, 0.8f, 1.0f); yield return new WaitForSeconds(timeGap);
        moveableRoot.transform.localScale = new Vector3(1.0f, 0.9f, 1.0f); yield return new WaitForSeconds(timeGap);
        moveableRoot.transform.localScale = new Vector3(1.0f, 1.1f, 1.0f); yield return new WaitForSeconds(timeGap);

        StartCoroutine(SquishyAnimation());
    }

    void RotationHandler()
    {
        if (isRotatingObject && !positiveDirection)
        {
            moveable.transform.Rotate(Vector3.forward * rotatingSpeed * Time.deltaTime);
        }
        else if (isRotatingObject && positiveDirection)
        {
            moveable.transform.Rotate(-Vector3.forward * rotatingSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Reversal depends on Mathf.Approximately matching the end x or y, which works because
    /// MoveTowards lands exactly on its target. At point1 the x scale is made negative and at
    /// point2 positive, so the sprite faces its direction of travel.
    /// </summary>
    void DirectionHandler()
    {
        if (currentDirection == Directions.HORIZONTAL)
        {
            if (Mathf.Approximately(moveable.transform.position.x, point1.position.x))
            {
                positiveDirection = true;
                if (moveable.transform.localScale.x > 0) {
                    moveable.transform.localScale = new Vector3(-1.0f * moveable.transform.localScale.x,
                                                                moveable.transform.localScale.y,
                                                                moveable.transform.localScale.z);
                }
            }
            else if (Mathf.Approximately(moveable.transform.position.x, point2.position.x))
            {
                positiveDirection = false;
                if (moveable.transform.localScale.x < 0) {
                    moveable.transform.localScale = new Vector3(-1.0f * moveable.transform.localScale.x,
                                                                moveable.transform.localScale.y,
                                                                moveable.transform.localScale.z);
                }
            }
        }
        else if (currentDirection == Directions.VERTICLE)
        {
            if (Mathf.Approximately(moveable.transform.position.y, point1.position.y))
            {
                positiveDirection = true;
            }
            else if (Mathf.Approximately(moveable.transform.position.y, point2.position.y))
            {
                positiveDirection = false;
            }
        }
    }

    /// <summary>
    /// MoveTowards never overshoots, so the object stops on the end point and DirectionHandler
    /// reverses it on the next frame. The &gt;= and &lt;= checks expect point1 to lie left of or
    /// below point2. At speed 5 and 60 fps, each step is about 0.083 units.
    /// </summary>
    void MovementHandler()
    {
        if (currentDirection == Directions.HORIZONTAL)
        {
            if (positiveDirection && moveable.transform.position.x >= point1.position.x)
            {
                moveable.transform.position = Vector3.MoveTowards(moveable.transform.position,
                                                                    new Vector3(point2.position.x, 
                                                                                moveable.transform.position.y, 
                                                                                moveable.transform.position.z), 
                                                                    speed * Time.deltaTime);
            }
            else if (!positiveDirection && moveable.transform.position.x <= point2.position.x)
            {
                moveable.transform.position = Vector3.MoveTowards(moveable.transform.position,
                                                                    new Vector3(point1.position.x,
                                                                    moveable.transform.position.y,
                                                                    moveable.transform.position.z),
                                                                    speed * Time.deltaTime);
            }
        }
        else if (currentDirection == Directions.VERTICLE)
        {
            if (positiveDirection && moveable.transform.position.y >= point1.position.y)
            {
                moveable.transform.position = Vector3.MoveTowards(moveable.transform.position,
                                                                    new Vector3(moveable.transform.position.x,
                                                                    point2.position.y,
                                                                    moveable.transform.position.z),
                                                                    speed * Time.deltaTime);
            }
            else if (!positiveDirection && moveable.transform.position.y <= point2.position.y)
            {
                moveable.transform.position = Vector3.MoveTowards(moveable.transform.position,
                                                                    new Vector3(moveable.transform.position.x,
                                                                    point1.position.y,
                                                                    moveable.transform.position.z),
                                                                    speed * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Translate works in local space by default, so "down" follows the object's current rotation.
    /// </summary>
    void DeathHandler() {
        moveable.transform.Translate(Vector2.down * dropDeadSpeed * Time.deltaTime);
    }

    void DisableAllColliders()
    {
        // Only a CircleCollider2D is disabled, so moveable must carry one.
        moveable.GetComponent<CircleCollider2D>().enabled = false;
    }

    void DisableFlame()
    {
        if (moveable.transform.Find("flame") != null)
        {
            moveable.transform.Find("flame").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The collider and the flame child are turned off before falling begins. The GameObject
    /// holding this controller, not only moveable, is destroyed 1.5 s later.
    /// </summary>
    public void DeathSentence()
    {
        DisableAllColliders();
        DisableFlame();
        currentDirection = Directions.DEATH;
        FindObjectOfType<StarRatingController>().EnemyKilled();
        Destroy(gameObject, 1.5f);
    }

}
