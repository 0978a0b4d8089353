using UnityEngine;

[System.Serializable]//Executes the script in edit mode also.
[ExecuteInEditMode]
public class EndGameGUI : MonoBehaviour {

	public GUISkin gSkin; //Custom skin to be used.
	public Texture2D backdrop;
	private bool isLoading = false;
	public string Display;
	public string NextLevel;
	
	public float displayDuration = 6;
	
	public virtual void OnGUI()
	{
		if(gSkin) //If the skin variable is assagned...
			GUI.skin = gSkin; //...Set it as the current skin
		else //If no skin is assigned...
			Debug.Log("StartMenuGUI : GUI Skin object missing!");
		
		// The countdown runs inside OnGUI, in play only (edit mode draws the label alone); at zero
		// the level named by NextLevel loads.
		if(displayDuration <= 0){
        	Application.LoadLevel(NextLevel);
		}
		else {
			if (Event.current.type == EventType.Repaint && Application.isPlaying) displayDuration -= Time.deltaTime;
			
			// A 400x70 label placed 197 left of and 22 above screen centre.
			GUI.Label (new Rect (Screen.width/2 - 197, Screen.height/2  - 22, 400, 70), Display, "mainMenuTitle");
		}
	}

	public virtual void Main(){}
}
