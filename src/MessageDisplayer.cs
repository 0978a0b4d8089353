using UnityEngine;

/// <summary>
/// The on-screen message line of a mode: shows the message it was last given until another one
/// replaces it; an empty message clears it.
/// </summary>
[System.Serializable]
public class MessageDisplayer : MonoBehaviour {

	private static MessageDisplayer instance;

	public string currentMessage = "";
	public GUIStyle messageStyle;

	public static MessageDisplayer GetInstance() {
		if (!instance) {
			instance = FindObjectOfType(typeof(MessageDisplayer)) as MessageDisplayer;
		}
		return instance;
	}

	public virtual void displayMessage ( string message, bool flag ){
		currentMessage = message;
	}

	public virtual void OnGUI () {
		if (currentMessage != "") {
			GUI.Label(new Rect(0, Screen.height * 0.2f, Screen.width, 40), currentMessage, messageStyle);
		}
	}
}
