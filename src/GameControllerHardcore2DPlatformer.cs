using UnityEngine;

[System.Serializable()]
public class GameControllerHardcore2DPlatformer : MonoBehaviour 
{
	// reference to the game controller
	private GameController globalGameController;
	
	//used to set different scenes per level
	public string[] targetLevelsSceneNames;
	private string targetLevelSceneName;

	
	/// <summary>
	/// currentLevel counts from 1, so level 1 uses element 0; a level past the array length throws.
	/// </summary>
	public void Awake ()
	{
		// get a reference to the game controller...
		globalGameController = GameController.GetInstance();
		
		//...and update the target scene
		targetLevelSceneName = targetLevelsSceneNames[(globalGameController.currentLevel - 1)];
	}
	

	/// <summary>
	/// Start runs after Awake, so the scene name is already set.
	/// </summary>
	public void Start ()
	{
		// now load the level with our extra material
		Application.LoadLevel(targetLevelSceneName); 
	}
}
