/*
 * Moves the main camera between five preset views. OnSceneEnabled snaps to view 3 and allows
 * movement, and OnSceneDisabled blocks it. Views change through the View buttons in Update or
 * through triggerSwitchView from other scripts. Both start MoveCamera, which keeps canMove false
 * for the 0.5 s blend and then tells the game controller the camera has arrived.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraCTRLViewSwitcherCannonball : MonoBehaviour {

	public float moveTime = 0.5f;
	
	public int currentView = 3;
	
	public Transform view1;
	public Transform view2;
	public Transform view3;
	public Transform view4;
	public Transform view5;
	
	public bool canMove = true;
	
	public GameControllerCannonball gameController;
	
	/// <summary>
	/// Gates every entry point. Disabling the scene stops new moves and freezes any move in
	/// progress.
	/// </summary>
	private bool sceneIsActivated = false;
	
	public virtual void OnSceneEnabled() 
	{
		canMove = true;
		gameController = GameControllerCannonball.GetInstance();
		
		currentView = 3;
		transform.position = view3.position;
		transform.rotation = view3.rotation;
	
		sceneIsActivated = true;
	}

	public virtual void OnSceneDisabled()
	{
		canMove = false;
		
		sceneIsActivated = false;
		
		CancelInvoke();
		// Disabling the component stops Update from polling buttons.
		enabled = false;
		
	}
	
	public virtual System.Collections.IEnumerator triggerSwitchView(int viewNum)
	{
		if(!sceneIsActivated || !canMove)
			yield break;
		
		// Asking for the current view does not move the camera. Instead it waits 0.15 s and still
		// sends the arrival callback, so callers always get one.
		if(viewNum==currentView)
		{
			//weird fix: the focuss camera somport in some cases stay ina bad state after.
			//the new target view is set. start a corountione here and wait for one frame
			//if the scene is still active...
			// sadly the ragdoll spine is set to a deactivated gameready body, so that
			//the game does not have anything to look/scroll at
			//
			if(gameController.enabled && gameController.gameObject.active)
			{
				yield return new WaitForSeconds(0.15f); //0.15 good enough...
				
				if(gameController
					&& gameController.enabled && gameController.gameObject.active)
				{
					gameController.StartCoroutine(gameController.OnCameraReachedTargetViewPosition());
				}
			}	
			
			yield break;
		}
		
		if(viewNum==1 && currentView!=1)
		{
			StartCoroutine(MoveCamera(0.5f, view1));
			currentView = 1;
			canMove = false;
		}
		
		if(viewNum==2 && currentView!=2)
		{
			// Above level 7, view 2 is replaced by view 3. currentView is set to 2 and viewNum to
			// 3, so the view-3 block below sees currentView 2 and moves to view 3. If the
			// controller is inactive, nothing happens.
			if(gameController.currentLevel>7)
			{
				if(gameController.enabled && gameController.gameObject.active)
				{
					currentView = 2;
					canMove = true;
			
					viewNum = 3;
				}
			}
			else
			{
				StartCoroutine(MoveCamera(0.5f, view2));
				currentView = 2;
				canMove = false;	
			}
			
		}
		
		
		if(viewNum==3)
		{
			// The position check also moves the camera back when it has drifted from view 3 while
			// currentView already says 3.
			if(currentView!=3 || transform.position!=view3.position)
			{
				StartCoroutine(MoveCamera(0.5f, view3));
				currentView = 3;
				canMove = false;
			}
		}
		
		if(viewNum==4 && currentView!=4)
		{
			StartCoroutine(MoveCamera(0.5f, view4));
			currentView = 4;
			canMove = false;
		}
		
		if(viewNum==5 && currentView!=5)
		{
			StartCoroutine(MoveCamera(0.5f, view5));
			currentView = 5;
			canMove = false;
		}
		
	}
	
	
	// Update is called once per frame
	public virtual void Update () {
	
		if(!sceneIsActivated || !canMove)
			return;
		
		if (Input.GetButtonDown("View1") && currentView!=1)
		{
			StartCoroutine(MoveCamera(0.5f, view1));
			currentView = 1;
			canMove = false;
		}
		
		if (Input.GetButtonDown("View2") && currentView!=2)
		{
			StartCoroutine(MoveCamera(0.5f, view2));
			currentView = 2;
			canMove = false;
		}
		
		if (Input.GetButtonDown("View3") && currentView!=3)
		{
			StartCoroutine(MoveCamera(0.5f, view3));
			currentView = 3;
			canMove = false;
		}
		
		if (Input.GetButtonDown("View4") && currentView!=4)
		{
			StartCoroutine(MoveCamera(0.5f, view4));
			currentView = 4;
			canMove = false;
		
		}
		
		if (Input.GetButtonDown("View5") && currentView!=5)
		{
			StartCoroutine(MoveCamera(0.5f, view5));
			currentView = 5;
			canMove = false;
		}
		
		
	}
	
	/// <summary>
	/// t = time/originalTime runs from 1 to 0, moving from the start pose toward toView. With time
	/// 0.5, after 0.1 s t is 0.8, which is 20% of the way. Lerp and Slerp clamp a negative t, so
	/// the last frame lands exactly on the view.
	/// </summary>
	public virtual System.Collections.IEnumerator MoveCamera(float time, Transform toView)
	{
		if(!sceneIsActivated)
		{
			yield break;
		}
		
		Vector3 pos = transform.position;
		Quaternion rot = transform.rotation;
		
		float originalTime = time;
		while (time > 0) 
		{
			time -= Time.deltaTime;
		
			if(sceneIsActivated)
			{
				transform.position = Vector3.Lerp(toView.position, pos, time/originalTime);
				transform.rotation = Quaternion.Slerp(toView.rotation, rot, time/originalTime);
			}
		
			yield return null;
		}
		
		// canMove is restored even when the scene was deactivated mid-move.
		canMove = true;
		
		if(gameController.enabled && gameController.gameObject.active)	
		{
			gameController.StartCoroutine(gameController.OnCameraReachedTargetViewPosition());	
		}
	}
	
}
