/*
 * Makes a GUITexture act as a retry button. Hover and press swap between the active and inactive
 * textures. A press plays the GameController's AudioSource, and when shouldreloadPlaygroundScene
 * is set it starts reloadLevelForNextTry on the GameControllerPlayground.
 */
using UnityEngine;
using System;

[Serializable]
public class GUITextureRetryButton : MonoBehaviour
{
	public Texture2D					activeTexture;
	public Texture2D					inActiveTexture;

	private GameController				globalGameController;
	private GameControllerPlayground	challengeGameController;
	public AudioSource					audioSource;
	public bool							shouldreloadPlaygroundScene		= false;

	public void Start () 
	{
		globalGameController					= GameController.GetInstance();
		// The AudioSource is taken only when a GameController exists, and OnMouseDown plays it
		// only if one was found.
		if (globalGameController)audioSource	= globalGameController.GetComponent(typeof(AudioSource)) as AudioSource;
		useGUILayout							= false;
		globalGameController					= GameController.GetInstance();
		challengeGameController					= GameControllerPlayground.GetInstance();
	}

	
	public void OnMouseOver()
	{
		guiTexture.texture = activeTexture;
	}
	
	public void OnMouseExit()
	{
		guiTexture.texture = inActiveTexture;
	}
	
	public void OnMouseDown()
	{
		guiTexture.texture	= activeTexture;
		if (audioSource)audioSource.Play();
		if (shouldreloadPlaygroundScene) challengeGameController.StartCoroutine(challengeGameController.reloadLevelForNextTry());
	}
	
	public void OnMouseUp()
	{
		guiTexture.texture = inActiveTexture;
	}
	
	public void Main ()
	{

	}
}
