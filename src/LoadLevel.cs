/*
 * Loads the gameCaveRunner scene as soon as this component starts, replacing the current scene.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[System.Serializable]
public class LoadLevel : MonoBehaviour
{
	private string LevelName = "gameCaveRunner";
	public virtual void Start()
	{
		Application.LoadLevel(LevelName);
	}
	public virtual void Main()
	{
	}
}
