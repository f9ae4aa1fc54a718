using UnityEngine;

public class RayTracer : MonoBehaviour {
	public float castDistance = 50;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit2D[] rayHitted = Physics2D.RaycastAll (transform.position, Vector3.right, castDistance);
		Debug.DrawRay (transform.position, Vector3.right, Color.red, castDistance * 10);
		if (rayHitted.Length > 0 && rayHitted[0].collider != null) {
			foreach (RaycastHit2D rayHit in rayHitted) {
				Debug.Log (rayHit.collider.name);
			}
		}
	}
}
