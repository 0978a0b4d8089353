/*
 * Runs a timed demo. It waits 2 s and hides the GUI text, then after 1 s more spawns the bomb
 * prefab at startPoint. After 10 s it shows "Test Successful", and 3 s later fades to black over 1
 * s and loads "SBStage2" through the GameController's fade component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AutoPlay : MonoBehaviour
{
	public GameObject singularityBomb;
	public GameObject singularityBombLQ;
	public Transform startPoint;
	public GUIText mainGUI;
	
	private GameController globalGameController;
	
	//Checks for HQ or LQ model
	public void Awake () 
	{
		// Awake runs before Start, so the low-quality prefab is already chosen when Steps spawns
		// it.
		if (!MainCTRL.highQuality) singularityBomb = singularityBombLQ;
	}

	public void Start () 
	{
		if (!globalGameController) globalGameController = GameController.GetInstance();
		StartCoroutine (Steps ());
	}
	
	public IEnumerator Steps ()
	{
		yield return new WaitForSeconds (2f);
		mainGUI.enabled = false;
		yield return new WaitForSeconds (1f);
		Instantiate (singularityBomb, startPoint.position, Quaternion.identity); 
		yield return new WaitForSeconds (10f);
		mainGUI.text = "Test Successful";
		mainGUI.enabled = true;
		yield return new WaitForSeconds (3f);
		globalGameController.levelLoadFadeOnGUIBased.StartCoroutine(globalGameController.levelLoadFadeOnGUIBased.FadeAndLoadLevel("SBStage2", Color.black, 1f));
	}
}
