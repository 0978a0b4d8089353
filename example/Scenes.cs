using UnityEngine;

/// <summary>
/// The builders of the scenes that the scripts load or name, registered in build order (a scene's
/// index is its place here). Each builder lives in Scenes/ beside this file.
/// </summary>
public static partial class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene("_menuTitleScreen", Title);
		Engine.RegisterScene("_backToEmptyScene", BackToEmpty);
	}
}
