/// <summary>
/// Game controller whose own behavior is a 100-by-40 QUIT button that loads the "_backToEmptyScene"
/// level.
/// </summary>
[System.Serializable]
public class GameControllerBullriding : BaseClassGameController
{
    public GameControllerBullriding()
    {
    }

    public override void OnGUI()
    {
        // GUI.Button returns true only for the GUI event in which the click happens.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(10f, 10f, 100f, 40f), "QUIT"))
            UnityEngine.Application.LoadLevel("_backToEmptyScene");
    }
}
