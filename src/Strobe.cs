/*
 * Flashes the Light on this GameObject forever, on for strobeDelay seconds and then off for the
 * same time.
 */
using UnityEngine;
using System.Collections;

public class Strobe : MonoBehaviour
{
	public float strobeDelay = 0.05f;
	private Light l;

	public IEnumerator Start () {
		l = gameObject.light;
		 // The loop yields on every half-cycle, so it never blocks the frame.
		 while (true) {
	        l.enabled = true;
	       	yield return new WaitForSeconds(strobeDelay);
	        l.enabled = false;
	       	yield return new WaitForSeconds(strobeDelay);
    	}
	}
}
