/*
 * Fades alpha with coroutines, each yielding once per frame: AlphaDown and AlphaUp reach 0 or 1
 * over a set time on the renderer material, while FadeOutText and FadeInText move GUI text alpha
 * at a set rate per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AlphaCTRL : MonoBehaviour
{
	private Color color;

	public IEnumerator AlphaDown(float time)
	{
		float originalTime = time;
		while(time>0)
		{
			time-=Time.deltaTime;
			// Lerp clamps its fraction, so alpha lands at 0 even when the last step overshoots;
			// with time 2, after 0.5 seconds alpha is 0.75.
			float a = Mathf.Lerp(0,1,time/originalTime);
			Color color = renderer.material.color;
			color.a = a;
			renderer.material.color = color;
			yield return null;
		}
	}
	
	public IEnumerator AlphaUp(float time)
	{
		float originalTime = time;
		while(time>0)
		{
			time-=Time.deltaTime;
			// Same ramp reversed, so alpha ends at exactly 1.
			float a = Mathf.Lerp(1,0,time/originalTime);
			Color color = renderer.material.color;
			color.a = a;
			renderer.material.color = color;
			yield return null;
		}
	}

	public IEnumerator FadeOutText(float fadeSpeed)
	{
		while(guiText.material.color.a > 0) {
			color = guiText.material.color;
			// Alpha falls by fadeSpeed a second and stops at 0 exactly, so the loop ends.
			color.a = Mathf.MoveTowards(color.a, 0, fadeSpeed*Time.deltaTime);
			guiText.material.color = color;
			yield return null;
		}
	}

	public IEnumerator FadeInText(float fadeSpeed)
	{
		while(guiText.material.color.a < 1.0f) {
			color = guiText.material.color;
			color.a = Mathf.MoveTowards(color.a, 1.0f, fadeSpeed*Time.deltaTime);
			guiText.material.color = color;
			yield return null;
		}
	}
}
