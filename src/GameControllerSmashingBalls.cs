/*
 * Runs a timed survival round. Start resets score, time scale and gravity. Update raises the level
 * and game speed every ten game seconds. OnGUI draws score and level while the round runs, and a
 * game-over message with a retry button after it ends. addPoint counts only while the round runs
 * and mirrors the score into the shared GameController when one exists, so the scene also works on
 * its own. setGameOver, called from outside, freezes the score, hides both player objects and
 * plays the death sound at the player's position.
 */
using UnityEngine;

public class GameControllerSmashingBalls : MonoBehaviour {
  public bool isGameOver;
  public GameObject playerGO;
  public GameObject dummyPlayerGO;

  [HideInInspector]
  public int points;
  public StandardGUI guiController;
  private GameController globalGameController = null;
  public AudioClip dieSound;
  /// <summary>
  /// Set to Time.time in Start, and is -1 only until then.
  /// </summary>
  private float timeAtWhichLastIncreasedLevel = -1;
  private float timespanToNextLevelIncrease = 10;
  private int currentLevelNum = 1;

  public void Start(){
    useGUILayout = false;
    Time.timeScale = 1;
    if(AudioController.inst){
      // Matches this scene's AudioSource to the shared AudioController's volume when that
      // singleton exists.
      audio.volume = AudioController.inst.audio.volume;
    }
    guiController = FindObjectOfType(typeof(StandardGUI)) as StandardGUI;
    globalGameController = GameController.GetInstance();
    if(globalGameController){
      globalGameController.totalScoreThisChallenge = 0;
    }
    // Gravity is global to the physics engine, so each scene sets its own. Here it is about four
    // times the -9.81 the vehicle scene uses.
    Physics.gravity = new Vector3(0, -40f, 0);
    isGameOver = false;
    points = 0;
    timeAtWhichLastIncreasedLevel = Time.time;
  }

  public void setGameOver(){
    // Speed returns to 1 so the game-over screen and the death sound run at normal pace.
    Time.timeScale = 1;

    currentLevelNum = 1;
    isGameOver = true;
    playerGO.SetActiveRecursively(false);
    dummyPlayerGO.SetActiveRecursively(false);

    // PlayerPrefs.GetFloat returns 0 for a missing key, so with no saved level the volume is 0 and
    // the death sound is skipped.
    float soundLevel = PlayerPrefs.GetFloat("SoundLevel");


    audio.volume = soundLevel;

    if (audio.volume > 0) {
      AudioSource.PlayClipAtPoint(dieSound, playerGO.transform.position);
    }
  }

  public void addPoint(int addValue){
    if(!isGameOver){
      points += addValue;
      if(globalGameController){ // this is because we cant start this scene alone always  
        globalGameController.totalScoreThisChallenge = points;
      }
    }
  }

  public void Update(){
    // The first rise comes 10 s after Start. Level n runs at 1 + 0.1n, so level 5 is 1.5.
    // Time.time speeds up with it, so 10 game seconds then take about 6.7 real seconds.
    if(Time.time > timeAtWhichLastIncreasedLevel + timespanToNextLevelIncrease){
      timeAtWhichLastIncreasedLevel = Time.time;
      ++currentLevelNum;
      Time.timeScale = 1+currentLevelNum*0.1f;
    }
  }

  public void OnGUI() {
    if(Blackbox.gameStateSceneSwitchTriggered || Time.timeScale == 0 || Blackbox.gameStateGameIsPaused || Blackbox.gameStateShouldShowInstructionMenu){
      return;
    }
    if(guiController){
      GUI.skin = GUI.skin = guiController.mySkin;
    }
    // && binds tighter than ||. Without a global GameController the HUD is always drawn. With one,
    // it is drawn only while no scene switch has been triggered and the chosen mode is not
    // "cannonball".
    if(!globalGameController || !globalGameController.guiPauseMenuScript.alreadyTriggeredSwitchToNextScene && Blackbox.chosenChallengeModeLabelName != "cannonball")
    {
      if(isGameOver){
        if(!globalGameController || (!Blackbox.gameStateGameIsPaused && !Blackbox.gameStateShouldShowInstructionMenu)){
          GUI.color = Color.grey;
          Color col = GUI.color;
          col.a = 0.35f;
          GUI.color = col;
          string gameOverText = string.Empty; ;
          // A score of zero leaves off the points line.
          if(points > 0) { 
            gameOverText = "Bummer, Game Over\nBut you scored: " + (points); 
          } else {
            gameOverText = "Bummer, Game Over";
          }
          // Four faded grey copies, each offset by one pixel, form an outline behind the white
          // text drawn last. The skin style is used only when a StandardGUI was found.
          GUIStyle gameOverStyle = guiController ? GUI.skin.GetStyle("challengeSelectionButtonLabelStyle") : GUI.skin.label;
          GUI.Label(new Rect(Screen.width/2 - 131, Screen.height/2 - 10, 300, 200), gameOverText, gameOverStyle);
          GUI.Label(new Rect(Screen.width/2 - 129, Screen.height/2 - 10, 300, 200), gameOverText, gameOverStyle);
          GUI.Label(new Rect(Screen.width/2 - 129, Screen.height/2 - 8, 300, 200), gameOverText, gameOverStyle);
          GUI.Label(new Rect(Screen.width/2 - 131, Screen.height/2 - 8, 300, 200), gameOverText, gameOverStyle);
          Color col2 = GUI.color;
          col2.a = 1;
          GUI.color = col2;
          GUI.color = Color.white;
          GUI.Label(new Rect(Screen.width/2-130, Screen.height/2 - 9, 300, 200), gameOverText, gameOverStyle);
          GUI.color = Color.white;

          GUI.SetNextControlName("RetryButton");
          // The button is 60 pixels tall, or 120 on retina devices.
          float backButtonHeight = 60;
          if(Blackbox.retinaDevice){
            backButtonHeight = backButtonHeight * 2;
          }
          if (GUI.Button(new Rect(Screen.width/2-150, Screen.height/2 + 40, 300, backButtonHeight), "Try again")) {
            Time.timeScale = 1;
            // Reloading the current scene restarts the round, and Start then resets score, level
            // and speed.
            Application.LoadLevel(Application.loadedLevel);
            GUI.UnfocusWindow();
            if(globalGameController){
              globalGameController.inShowingKeyboardForScoreSubmitMode = false;
            }
          }
        }
      } else {
        // Without a StandardGUI, the labels fall back to the default skin style.
        if(guiController){
          GUI.Label(new Rect (10, 10, 300, 200), "Score: " + points, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
          GUI.Label(new Rect (170, 10, 200, 40), "Level: " + currentLevelNum, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
        } else {
          GUI.Label(new Rect (10, 10, 300, 200), "Score: " + points);
          GUI.Label(new Rect (170, 10, 200, 40), "Level: " + currentLevelNum);
        }
      }
    }
  }
}
