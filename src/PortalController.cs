using UnityEngine;
using UnityEngine.SceneManagement;

public class PortalController : MonoBehaviour {

	public Transform outPosition;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public Vector3 OutPosition() {
		return outPosition.position;
	}

	public void GotoMainMenu(int sceneNo) {
		SceneManager.LoadScene (sceneNo);
	}
}
