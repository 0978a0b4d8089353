/*
 * Shows a list of text entries one at a time with a typewriter reveal. Update moves the shared
 * position and dialog indices on a timer or on a key press, and OnGUI draws the part revealed so
 * far.
 */
using System;
using UnityEngine;

[Serializable]
public class DialogHardcore2DPlatformer : MonoBehaviour
{
    public float updateRate;

    public float nextUpdate;

    public int position;

    public GUISkin gSkin;

    private int delay;

    public string[] text;

    public int dialog;

    public bool show;

    public DialogHardcore2DPlatformer()
    {
        updateRate = 0.1f;
        nextUpdate = 0.1f;
        show = true;
    }

    public virtual void Awake()
    {
    }

    public virtual void Update()
    {
        nextUpdate -= Time.deltaTime;
        // position equal to Length - 1 means the whole entry is visible, because OnGUI shows
        // position + 1 characters.
        if (Input.anyKeyDown && position == text[dialog].Length - 1 && dialog == text.Length - 1)
        {
            show = false;
        }
        else if (Input.anyKeyDown && position == text[dialog].Length - 1 && dialog < text.Length - 1)
        {
            position = 0;
            dialog++;
        }
        else if (Input.anyKeyDown)
        {
            // A key press during the reveal completes the current entry instead of skipping it.
            position = text[dialog].Length - 1;
        }
        else if (position < text[dialog].Length - 1 && !(nextUpdate > 0))
        {
            // One character appears every updateRate seconds. With 0.1, a 20-character entry needs
            // 19 steps, about 1.9 seconds.
            nextUpdate = updateRate;
            position++;
        }
    }

    public virtual void OnGUI()
    {
        if (gSkin)
        {
            GUI.skin = gSkin;
        }
        else
        {
            Debug.Log("StartMenuGUI : GUI Skin object missing!");
        }
        // '#' marks a line break. Position 3 of "Hi#there" gives "Hi#t", which is drawn as "Hi"
        // and "t" on two lines.
        string[] lines = text[dialog].Substring(0, position + 1).Split('#');
        string message = string.Join("\n", lines);
        if (show)
        {
            GUI.Label(new Rect(Screen.width / 2 - 197, Screen.height / 2 - 22, 400, 70), message, "mainMenuTitle");
        }
    }

    public virtual void Main()
    {
    }
}
