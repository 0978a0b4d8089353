/*
 * Scrolls the main texture diagonally by Offset each frame, wrapping back to 0 past 1.
 */
using UnityEngine;
public class Flow : MonoBehaviour
{
	public float Offset = 0.1f;
	private float CurrentOffset;
	
	public void Update () {
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(CurrentOffset,CurrentOffset);
		CurrentOffset += Offset;
		if(CurrentOffset>1) CurrentOffset = 0;
	}
}
