/*
 * Drives one ball that repeatedly crosses the play area and awards a point to the game controller
 * for each crossing. initBall hides and sleeps the ball, then places it at a random x between -30
 * and -65 and a random y between 15 and 30, with a random mass from 4 to 12 that also sets its
 * scale. Start launches it after FirstLaunchDelay minus one second and raises the difficulty every
 * 3 seconds, up to 20. Once launched, each physics step pushes it right with more force as
 * difficulty rises (mass 4, level 0, zero random: 2 + 60 × 0.2 = 14) and upward with less. Past x
 * 40 it scores and relaunches 2 to 4 seconds later.
 */
using System.Collections; using UnityEngine; [System.Serializable]public  class smashingBallsBallHandler : MonoBehaviour {public float randomMass = 5f;public GameControllerSmashingBalls gameController;public float FirstLaunchDelay = 2f;private bool  launched   = false;private int maxDifficultyLevel = 20;private int currentDifficultyLevel = 0;public void increaseDifficulty(){currentDifficultyLevel = Mathf.Min(maxDifficultyLevel, currentDifficultyLevel+1);}public void initBall(){renderer.enabled=false;rigidbody.Sleep();if((gameController).isGameOver){return;}var xPos = ((Random.value)*(35));var position = transform.position;position.x=-((30)+(xPos));transform.position=position;var yPos = ((15)+((Random.value)*(15)));position = transform.position;position.y=yPos;transform.position=position;launched=false;randomMass=(((4)+((Random.value)*(8))));rigidbody.mass=randomMass;transform.localScale=((new Vector3(randomMass, randomMass, randomMass)));}public void launchBall(){if((gameController).isGameOver){CancelInvoke();}else {renderer.enabled=true;rigidbody.WakeUp();launched=true;}}public void Start(){gameController=Object.FindObjectOfType(typeof(GameControllerSmashingBalls)) as GameControllerSmashingBalls;initBall();Invoke(@"launchBall", ((FirstLaunchDelay)-(1)));InvokeRepeating(@"increaseDifficulty", 3f, 3f);}public void FixedUpdate(){var position = transform.position;position.z=0;transform.position=position;if((transform.position.x)>(40)){gameController.addPoint(1);initBall();Invoke(@"launchBall", ((FirstLaunchDelay)+((Random.value)*(2))));}if((launched)){rigidbody.AddForce(((2)+((((Random.value)*(2))+(((randomMass)*(15))))*((((currentDifficultyLevel)+(2))*(0.1f))))), ((Random.value)*((((maxDifficultyLevel)-(currentDifficultyLevel))))), 0f);}}
}

/// <summary>
/// Unity stores serialized fields of this enum by their integer value, so reordering or inserting
/// members changes what saved data maps to.
/// </summary>
[System.Serializable]
public enum ApplicationState {inTitleScreenMenu,inMainInfoMenu,inCharacterCustomizationMenu,inChallengeSelectionMenu,inLevelSelectionMenu,inChangelogMenuMenu,inHighscoreListMenu,inChallengeScenePlayground,inChallengeSceneCannonball,preShootInitPhase,preShootInitPhase2,preShootInitPhase3,idleWait,aimingPhase,bobFlyingPhase,bobHasLandedAfterThrow,OnAfterCurrentAttemptHasEnded,inChallengeSceneKite2D,none,preThrowShowTip1,waitForPlayerAction,grabbedBob,inBuyFullGameMenu,triggerBuyFullGame,}
/// <summary>
/// none is the first member, so a default MenuScreen value means no screen.
/// </summary>
[System.Serializable]
public enum MenuScreen {none,mainMenu,modeSelectionMenu,characterCustomizationMenu,pauseMenu,highscoresDisplayMenu,mainInfoMenu,levelSelectionMenu,highscoreListMenu,changelogMenu,optionsMenu,}
