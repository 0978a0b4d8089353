/*
 * Types out each string in text one character every updateRate seconds as a centred label. A key
 * press first completes the current string, the next press moves to the following string, and a
 * press on the completed last string hides the label.
 */
using UnityEngine;

[System.Serializable]
public class Dialog : MonoBehaviour
{
	public float updateRate = 0.1f;
	public float nextUpdate = 0.1f;
	private int delay;
	public int position = 0;
	public string[] text;
	public int dialog = 0;
	public bool show = true;

	public GUISkin gSkin; //Custom skin to be used.
	
    public virtual void Awake()
    {
	
	}
	
	public virtual void Update ()
	{
		nextUpdate -= Time.deltaTime;

        // position is the index of the last visible character, so a string is complete when it
        // equals Length - 1; with "Hi", that happens at position 1.
        if(Input.anyKeyDown && position == text[dialog].Length - 1 && dialog == text.Length-1){
            show = false;
        }
        else if(Input.anyKeyDown && position == text[dialog].Length - 1 && dialog < text.Length-1){
            position = 0;
            dialog++;
		}
		else if(Input.anyKeyDown)
			position = text[dialog].Length - 1;
		else if(position < text[dialog].Length - 1 && !(nextUpdate > 0)){
			nextUpdate = updateRate;
			position ++;
		}
	}
	
	public virtual void OnGUI()
	{
		if(gSkin) //If the skin variable is assagned...
			GUI.skin = gSkin; //...Set it as the current skin
		else //If no skin is assigned...
			Debug.Log("StartMenuGUI : GUI Skin object missing!");
		
		// Substring needs a non-empty string; position 3 shows the first four characters, and each
		// '#' becomes a line break.
		string[] lines = text[dialog].Substring(0, position+1).Split('#');
		string message = string.Join("\n", lines);
		if (show)
			GUI.Label (new Rect (Screen.width/2 - 197, Screen.height/2 - 22, 400, 70), message, "mainMenuTitle");
	}
	
	public virtual void Main(){}
}
