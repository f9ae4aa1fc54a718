using UnityEngine;

public class SimpleRestarted : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(1)) {
			Application.LoadLevel (Application.loadedLevel);
		}
	}
}
