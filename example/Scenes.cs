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
		Engine.RegisterScene("_challengesCarCrash", CarCrash);
		Engine.RegisterScene("_challengesTestChamberVelsaVex", TestChamberVelsaVex);
		Engine.RegisterScene("_challengesSmashingBalls", SmashingBalls);
		Engine.RegisterScene("gameCaveRunner", GameCaveRunner);
		Engine.RegisterScene("endCaveRunner", EndCaveRunner);
		Engine.RegisterScene("SBStage1", SBStage1);
		Engine.RegisterScene("SBStage2", SBStage2);
		Engine.RegisterScene("SBStage3", SBStage3);
		Engine.RegisterScene("_challengesCannonball", Cannonball);
		Engine.RegisterScene("_challengesCannonballEditor", CannonballEditor);
		Engine.RegisterScene(PlatformerRouterScene, PlatformerRouter);
		Engine.RegisterScene(PlatformerLevels[0], PlatformerLevel1);
		Engine.RegisterScene(PlatformerLevels[1], PlatformerLevel2);
		Engine.RegisterScene(PlatformerEndScene, PlatformerEnd);
		Engine.RegisterScene(ActiveJumpScene, ActiveJump);
		Engine.RegisterScene(BullridingScene, Bullriding);
	}
}
