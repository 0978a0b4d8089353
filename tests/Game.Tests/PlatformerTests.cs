using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The 2D platformer, started at its router scene and played with typed keys.
public class PlatformerTests : Harness
{
	static GameObject Player { get { return GameObject.Find("Player"); } }

	// Presses a key up to n times, stopping once the condition holds.
	static void Press(string key, int n, System.Func<bool> until = null)
	{
		for (int i = 0; i < n && (until == null || !until()); i++) Run("key " + key);
	}

	static string StartLevel()
	{
		Blackbox.gameStateGameIsPaused = Blackbox.gameStateShouldShowInstructionMenu = Blackbox.gameStateSceneSwitchTriggered = false;
		return Start(Scenes.PlatformerRouterScene) + Run("wait 2");
	}

	[Fact]
	public void TheRouterLoadsTheLevelOfTheCurrentLevel()
	{
		StartLevel();
		Assert.Equal(Scenes.PlatformerLevels[0], Application.loadedLevelName);
		GameController.GetInstance().currentLevel = 2;
		Application.LoadLevel(Scenes.PlatformerRouterScene);
		Run("wait 2");
		Assert.Equal(Scenes.PlatformerLevels[1], Application.loadedLevelName);
		Assert.NotNull(Player);
	}

	[Fact]
	public void ThePlayerRunsJumpsAndAJumpPadThrowsItUp()
	{
		StartLevel();
		Vector3 start = Player.transform.position;
		Press("RightArrow", 10);
		Assert.Equal(start.x + 1.2f, Player.transform.position.x, 1);
		Assert.Equal(start.y, Player.transform.position.y, 2);
		Run("key Space", "wait 18");
		float jumped = Player.transform.position.y;
		Assert.True(jumped > start.y + 1.5f, "jumped to " + jumped);
		Run("wait 50");
		Assert.Equal(start.y, Player.transform.position.y, 2);
		// The pad sits at x 10.5; its 15 units lift far higher than a jump's 2.5.
		float top = 0f;
		Press("RightArrow", 80, () => Player.transform.position.y > start.y + 0.5f);
		for (int i = 0; i < 80; i++) { Run("wait 1"); top = Mathf.Max(top, Player.transform.position.y); }
		Assert.Equal(start.y + 15f, top, 0);
	}

	[Fact]
	public void TheEnemyTurnsAtTheLedgesEdgeAndAtTheWallThePlatformMovesBetweenItsTargetsAndTheSpikesMove()
	{
		StartLevel();
		Animation spikes = GameObject.Find("Spikes").animation;
		Assert.False(spikes.isPlaying);
		var enemy = Find<EnemyIA1Hardcore2DPlatformer>();
		Transform platform = GameObject.Find("MovingPlatform").transform;
		float lo = 99f, hi = -99f, pLo = 99f, pHi = -99f;
		int turns = 0;
		Vector3 facing = enemy.forward;
		for (int i = 0; i < 550; i++)
		{
			Run("wait 1");
			float x = enemy.transform.position.x;
			lo = Mathf.Min(lo, x); hi = Mathf.Max(hi, x);
			if (enemy.forward != facing) { turns++; facing = enemy.forward; }
			pLo = Mathf.Min(pLo, platform.position.y); pHi = Mathf.Max(pHi, platform.position.y);
			Assert.Equal(22f, platform.position.x, 3);
		}
		// The ledge ends at 18, the ground ray reaches a unit ahead; the wall's face is at 13.
		Assert.Equal(17f, hi, 0);
		Assert.InRange(lo, 13.5f, 14.5f);
		Assert.True(turns >= 4, "turns " + turns);
		Assert.Equal(4f, enemy.transform.position.y, 1);
		// The spikes start moving after their wait, looping.
		Assert.True(spikes.isPlaying && spikes["SpikeMoving"].wrapMode == WrapMode.Loop);
		Assert.Equal(2f, pLo, 1);
		Assert.Equal(6f, pHi, 1);
	}

	// The dialog's label as the last frame drew it, or null.
	static string Typed()
	{
		Match m = Regex.Match(ScreenShown(), "Label \"(.*?)\" \\(", RegexOptions.Singleline);
		return m.Success ? m.Groups[1].Value : null;
	}

	[Fact]
	public void TheDialogTypesItsLinesAndAKeyCompletesThenAdvancesThem()
	{
		StartLevel();
		string typed = Typed();
		Run("wait 10");
		Assert.Equal(typed.Length + 2, Typed().Length);
		Assert.StartsWith(Typed(), "Run with the arrows,");
		Run("key Return");
		Assert.Equal("Run with the arrows,\njump with Space.", Typed());
		Run("key Return");
		Assert.InRange(Typed().Length, 1, 2);
		Assert.StartsWith(Typed(), "Reach the flag!");
		Run("wait 100");
		Assert.Equal("Reach the flag!", Typed());
		Run("key Return");
		Assert.Null(Typed());
	}

	// Plays a level as README tells: right onto the pad and on in the air over the wall onto the enemy's block, a
	// punch for the enemy, then right past the moving platform to the end. Returns the enemy as the way left it.
	static EnemyIA1Hardcore2DPlatformer PlayLevel()
	{
		GameObject player = Player;
		var enemy = Find<EnemyIA1Hardcore2DPlatformer>();
		Press("RightArrow", 120, () => player.transform.position.x > 13.6f);
		Assert.True(player.transform.position.y > 6f, "at " + player.transform.position);
		Run("wait 60");
		Assert.Equal(4f, player.transform.position.y, 1);
		Press("LeftControl", 60, () => !enemy);
		Press("RightArrow", 250, () => !player.activeSelf);
		Assert.False(player.activeSelf);
		return enemy;
	}

	[Fact]
	public void TheWayPassesThePadThePunchedEnemyAndThePlatformToTheEndThenTheNextLevelAndTheEndScreen()
	{
		StartLevel();
		Assert.False(PlayLevel());
		Assert.Single(Object.FindObjectsOfType<GameObject>(), g => g.name == "explosao(Clone)");
		Run("wait 27");
		Assert.Equal(Scenes.PlatformerLevels[0], Application.loadedLevelName);
		Run("wait 5");
		Assert.Equal(Scenes.PlatformerLevels[1], Application.loadedLevelName);
		PlayLevel();
		Run("wait 32");
		Assert.Equal(Scenes.PlatformerEndScene, Application.loadedLevelName);
		Assert.Contains("Label \"You made it! Thanks for playing.\"", ScreenShown());
		Run("wait 290");
		Assert.Contains("You made it!", ScreenShown());
		Run("wait 15");
		Assert.Equal("_backToEmptyScene", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyThePlayerIsThrownByThePadOrEndsTheLevel()
	{
		StartLevel();
		var enemy = Find<EnemyIA1Hardcore2DPlatformer>();
		enemy.transform.position = new Vector3(10.5f, 1, 0);
		Run("wait 10");
		Assert.True(enemy.transform.position.y < 1.5f);
		enemy.transform.position = new Vector3(25, 1, 0);
		Run("wait 40");
		Assert.Equal(Scenes.PlatformerLevels[0], Application.loadedLevelName);
		Assert.True(enemy.gameObject.activeSelf);
	}
}
