using UnityEngine;

/// <summary>
/// The end screen's name entry for publishing the score: switched on, it opens the global GameController's
/// keyboard, which posts the score. When the keyboard closes without a publish (cancelled, or refused by the
/// server), the mode's controller above it gets OnScoreSubmitKeyboardClosed and draws its end screen again.
/// </summary>
[System.Serializable]
public class ScoreSubmitKeyboard : MonoBehaviour
{
	private GameController globalGameController;

	public virtual void OnEnable()
	{
		globalGameController = GameController.GetInstance();
		globalGameController.bringUpScoreSubmissionKeyboard();
	}

	public virtual void Update()
	{
		if (!globalGameController.inShowingKeyboardForScoreSubmitMode && !globalGameController.scoreSubmitAlreadyTriggered)
			SendMessageUpwards("OnScoreSubmitKeyboardClosed", string.Empty, SendMessageOptions.DontRequireReceiver);
	}
}
