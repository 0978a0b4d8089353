/*
 * Places minePrefab on clicked surfaces, aligned to the surface normal. It uses GetMouseButton
 * rather than a button-down check, so a mine is spawned every frame while the button is held over
 * a valid target. It skips frames when modeManager reports a pressed button, inside the top-left
 * 136x50 area, and over existing mines.
 */
using UnityEngine;

public class RagdollMode3 : MonoBehaviour
{
	public Transform minePrefab;
	
	[HideInInspector]
	public ModeManager modeManager;
	[HideInInspector]
	public Vector3 mousePos;
	// Use this for initialization
	public void Start () {
		modeManager = GetComponent(typeof(ModeManager)) as ModeManager;
	}
	
	// Update is called once per frame
	public void Update () {
		int layerMask = 1 << 8;
		layerMask = ~layerMask;
		bool buttonPressed = modeManager.buttonPressed;
		// Held-button check: holding for 30 frames can spawn 30 mines.
		if(!Input.GetMouseButton(0) || buttonPressed == true)
			return;
		
		mousePos = Input.mousePosition;
		mousePos.y = Screen.height - mousePos.y;
		if(new Rect(10, 10, 136, 50).Contains(mousePos))
			return;
		Camera mainCamera = FindCamera();
		RaycastHit hit;
		if(!Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit, 100, layerMask))
			return;
		if(hit.transform.name != "Mine(Clone)")
		{
			Quaternion rot = Quaternion.FromToRotation(Vector3.up, hit.normal);
			Instantiate(minePrefab, hit.point, rot);
		}
	}
	
	public Camera FindCamera()
	{
		if(GetComponent<Camera>())
			return GetComponent<Camera>();
		else
			return Camera.main;
	}
}
