using UnityEngine;

/// <summary>
/// The playground's grab and throw: while dragging, this body moves with the pointer at its own
/// depth; letting go throws it with the speed the pointer had. Reports the flight to the playground
/// controller: the distance from where Bob was grabbed, a home run once it reaches
/// homerunDistance, and the landing once the body has moved slower than restSpeed for restTime.
/// </summary>
[System.Serializable]
public class DragController : MonoBehaviour {

	public float homerunDistance = 100f;
	public float restSpeed = 0.2f;
	public float restTime = 0.5f;
	private bool isDragging;
	private bool flying;
	private float startX;
	private float restingFor;
	private Vector3 target;
	private Vector3 lastMouse;
	private Vector3 lastPosition;

	public virtual void setIsDragging(bool dragging) {
		isDragging = dragging;
		flying = false;
		startX = transform.position.x;
		target = transform.position;
		lastMouse = Input.mousePosition;
	}

	public virtual void Update() {
		GameControllerPlayground gameController = GameControllerPlayground.GetInstance();
		if (isDragging) {
			// The body goes as far as the pointer moved at its depth, so the following camera does not pull it along.
			float depth = Camera.main.WorldToScreenPoint(transform.position).z;
			Vector3 mouse = Input.mousePosition;
			target += Camera.main.ScreenToWorldPoint(new Vector3(mouse.x, mouse.y, depth)) - Camera.main.ScreenToWorldPoint(new Vector3(lastMouse.x, lastMouse.y, depth));
			lastMouse = mouse;
			rigidbody.velocity = (target - transform.position) / Time.deltaTime;
			if (!Input.GetMouseButton(0)) {
				isDragging = false;
				flying = true;
				restingFor = 0;
				gameController.SetApplicationState(ApplicationState.bobFlyingPhase);
			}
		} else if (flying) {
			float distance = Mathf.Abs(transform.position.x - startX);
			gameController.UpdateBobsTravelledDistance(Mathf.Round(distance * 10) / 10);
			if (distance >= homerunDistance) {
				flying = false;
				gameController.onHomerun();
				return;
			}
			// Resting is judged by how far the body moved, which is the same whatever the joints do to its velocity.
			restingFor = (transform.position - lastPosition).magnitude < restSpeed * Time.deltaTime ? restingFor + Time.deltaTime : 0;
			lastPosition = transform.position;
			if (restingFor >= restTime) {
				flying = false;
				gameController.SetApplicationState(ApplicationState.bobHasLandedAfterThrow);
			}
		}
	}
}
