/*
 * Eases the object back and forth between two targets on a cosine curve each physics step.
 */
using UnityEngine;

[System.Serializable]
public class PlatformMover : MonoBehaviour {

	public GameObject targetA;
	public GameObject targetB;
	public float speed = 0.1f;

	void FixedUpdate () {
		// r swings from 1 (at targetA) to 0 (at targetB) and back every 1/speed seconds, ten at
		// 0.1.
		var r = Mathf.Cos(Time.time * speed * 2.0f * Mathf.PI) * 0.5f + 0.5f;
		transform.position = targetA.transform.position * r + targetB.transform.position * (1-r);
	}

}
