/*
 * Spawns explosionPrefab where a click lands, rotated so the prefab's up axis follows the surface
 * normal. Every frame starts a Do coroutine, which checks input 0.1 seconds later. Nothing happens
 * while isPaused is set, while modeManager reports a pressed button, inside the top-left 136x50
 * area, or on an object named "Mine(Clone)". onPause and onUnpause toggle the pause flag.
 */
using UnityEngine;
using System.Collections;

public class RagdollMode2 : MonoBehaviour
{
	public Transform explosionPrefab;
	
	public bool isPaused;
	
	[HideInInspector]
	public ModeManager modeManager;
	[HideInInspector]
	public Vector3 mousePos;
	// Use this for initialization
	public void Start () {
		modeManager = (ModeManager)GetComponent(typeof(ModeManager));
	}
	
	// Update is called once per frame
	public void Update () {
		StartCoroutine(Do());
	}
	
	public IEnumerator Do ()
	{
		// Input is sampled in the frame the coroutine resumes, not in the frame that started it.
		yield return new WaitForSeconds(0.1f);
		bool buttonPressed = modeManager.buttonPressed;
		if(isPaused || buttonPressed == true)
			yield break;
		
		mousePos = Input.mousePosition;
		mousePos.y = Screen.height - mousePos.y;
		if(new Rect(10, 10, 136, 50).Contains(mousePos))
			yield break;
		// Excludes layer 8 from the raycast, as in the other modes.
		int layerMask = 1 << 8;
		layerMask = ~layerMask;
		if(!Input.GetMouseButtonDown(0))
			yield break;
		Camera mainCamera = FindCamera();
		RaycastHit hit;
		if(!Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit, 100, layerMask))
			yield break;
		if(hit.transform.name != "Mine(Clone)")
		{
			// Rotates world up onto the hit normal, so a hit on a wall with normal (1,0,0) tilts
			// the prefab 90 degrees.
			Quaternion rot = Quaternion.FromToRotation(Vector3.up, hit.normal);
			Instantiate(explosionPrefab, hit.point, rot);
		}
	
	}

	public Camera FindCamera()
	{
		if(GetComponent<Camera>())
			return GetComponent<Camera>();
		else
			return Camera.main;
	}
	
	public void onPause ()
	{
		isPaused = true;
	}
	
	public void onUnpause ()
	{
		isPaused = false;
	}

}
