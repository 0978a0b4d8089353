using UnityEngine;
using System.Collections;

/// <summary>
/// Glides the kite camera between its views (1, 2 and the level's aiming view 3) and tells the kite
/// controller when it has arrived. A request while a glide runs is ignored.
/// </summary>
[System.Serializable]
public class CameraCTRLViewSwitcherKite : MonoBehaviour {

	public float moveTime = 0.5f;
	public int currentView = 3;
	public Transform view1;
	public Transform view2;
	public Transform view3;
	public bool canMove = true;
	public GameControllerKite gameController;
	private bool sceneIsActivated = false;

	public virtual void OnSceneEnabled() {
		canMove = true;
		gameController = GameControllerKite.GetInstance();
		transform.position = view3.position;
		transform.rotation = view3.rotation;
		sceneIsActivated = true;
	}

	public virtual void OnSceneDisabled() {
		canMove = false;
		sceneIsActivated = false;
		StopAllCoroutines();
		enabled = false;
	}

	public virtual IEnumerator triggerSwitchView(int viewNum) {
		if (!sceneIsActivated || !canMove) yield break;
		// Asking for the current view does not move the camera but still reports arrival.
		if (viewNum == currentView) {
			yield return new WaitForSeconds(0.15f);
			if (gameController && gameController.enabled && gameController.gameObject.active) gameController.StartCoroutine(gameController.OnCameraReachedTargetViewPosition());
			yield break;
		}
		Transform toView = viewNum == 1 ? view1 : viewNum == 2 ? view2 : view3;
		currentView = viewNum;
		canMove = false;
		StartCoroutine(MoveCamera(moveTime, toView));
	}

	public virtual IEnumerator MoveCamera(float time, Transform toView) {
		Vector3 pos = transform.position;
		Quaternion rot = transform.rotation;
		float originalTime = time;
		while (time > 0) {
			time -= Time.deltaTime;
			transform.position = Vector3.Lerp(toView.position, pos, time / originalTime);
			transform.rotation = Quaternion.Slerp(toView.rotation, rot, time / originalTime);
			yield return null;
		}
		canMove = true;
		if (gameController.enabled && gameController.gameObject.active) gameController.StartCoroutine(gameController.OnCameraReachedTargetViewPosition());
	}
}
