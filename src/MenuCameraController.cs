/*
 * Pans the main camera horizontally while the left mouse button is held: Update records the
 * camera's x at press, and LateUpdate moves the camera from that x.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuCameraController : MonoBehaviour
{
	private GameObject mainCamera;
	private Camera cameraObject;
	[SerializeField] private bool isClicked;
	private float clickedCameraX;

	[SerializeField] private List<GameObject> worldHolders = new List<GameObject>();

	private void Awake()
	{
		mainCamera = Camera.main.gameObject;
		cameraObject = mainCamera.GetComponent<Camera>();
	}

	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	 	if(Input.GetMouseButtonDown(0))
		{
			isClicked = true;
			clickedCameraX = mainCamera.transform.position.x;
		}
		else if(Input.GetMouseButtonUp(0))
		{
			isClicked = false;
		}
	}
	//Late Update
	private void LateUpdate() 
	{
		if(isClicked)
		{
			// Mouse world x minus the camera's current x gives the pointer's offset from the
			// camera, which is added to the x recorded at press; y and z stay unchanged. For
			// example, press at x 5, camera now at 6, mouse at world 8 gives 5 + 8 - 6 = 7.
			mainCamera.transform.position = new Vector3(clickedCameraX + cameraObject.ScreenToWorldPoint(Input.mousePosition).x - mainCamera.transform.position.x, 
			mainCamera.transform.position.y,
			mainCamera.transform.position.z);
		}
	}
}
