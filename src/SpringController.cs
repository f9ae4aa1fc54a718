/*
 * Spawns a copy of the "Spring Platform" prefab, keeps it on a marker transform each frame, and
 * squashes and stretches this object when the player touches it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpringController : MonoBehaviour {

    public Transform platformPosition;
    public GameObject springPlatform;

    private GameObject springPlatformInstance;

    private void Awake() {

        // The loaded prefab replaces any Inspector value; the spawned copy is moved here but not
        // parented.
        springPlatform = Resources.Load( "Spring Platform" ) as GameObject;
        springPlatformInstance = Instantiate( springPlatform );

        springPlatformInstance.transform.position = platformPosition.position;
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {

        // Following in LateUpdate places the platform after the marker has moved this frame.
        springPlatformInstance.transform.position = platformPosition.position;

    }

    private void OnCollisionEnter2D( Collision2D collision )
    {
        if (collision.gameObject.tag == "Player")
        {
            StartCoroutine(SpringAnimation());
        }

    }

    /// <summary>
    /// Y steps of -0.2, -0.2, +0.2, +0.2, +0.2 and -0.2 sum to zero. The scale dips by 0.4,
    /// overshoots by 0.2, then returns to where it started.
    /// </summary>
    private IEnumerator SpringAnimation() {

        SpringScale( -0.2f );
        yield return new WaitForSeconds(0.01f);
        SpringScale(-0.2f);
        yield return new WaitForSeconds(0.01f);
        SpringScale(0.2f);
        yield return new WaitForSeconds(0.01f);
        SpringScale(0.2f);
        yield return new WaitForSeconds(0.01f);
        SpringScale(0.2f);
        yield return new WaitForSeconds(0.01f);
        SpringScale(-0.2f);

    }

    private void SpringScale(float deltaScale) {

        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y + deltaScale, transform.localScale.z);
    }
}
