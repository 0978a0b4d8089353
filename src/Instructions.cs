/*
 * Draws the control instructions text in a skinned box on each GUI pass.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[System.Serializable]
public class Instructions : MonoBehaviour
{
	public GUISkin GUIskin;
	public string InstructionsText = "Move with the mouse \n Hold the mouse button to jump \n Hold longer to jump higher \n Click Twice to Double Jump \n Collect Gems, avoid obstacles \n and don�t fall!";
	public virtual void OnGUI()
	{
		GUI.skin = GUIskin;
		// The box covers 92% by 70% of the screen, inset 4% from the left and 5% from the top.
		GUI.Box(new Rect(Screen.width * 0.04f, Screen.height * 0.05f, Screen.width * 0.92f, Screen.height * 0.7f), InstructionsText);
	}
	public virtual void Main()
	{
	}
}
