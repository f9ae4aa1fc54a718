using System.Collections.Generic;
using UnityEngine;

public class SunController : MonoBehaviour {

    [SerializeField] private float rotationSpeed = 5f;
    [SerializeField] private List<GameObject> rotatingObjects = new List<GameObject>();

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        RotateObject( rotatingObjects[0], -rotationSpeed );     // Setting the first rotating object to turn to the opposite side
        RotateObject( rotatingObjects[1], rotationSpeed );
        RotateObject( rotatingObjects[2], -rotationSpeed );
        RotateObject( rotatingObjects[3], rotationSpeed );
    }

    private void RotateObject( GameObject obj, float directionAndSpeed ) {
        obj.transform.Rotate( Vector3.forward, directionAndSpeed * Time.deltaTime );
    }


}
