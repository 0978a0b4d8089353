/*
 * Draws a touch-draggable vertical list of highscore rows with Unity's immediate-mode GUI, plus a
 * thin custom scrollbar. initialize stores the result array as HighscoreListItemObject[] and sets
 * initialized. Until then, OnGUI shows a loading text or the message passed to showErrorMessage.
 * Each Update reads mouse button 0: a press records the start point and drag bounds, movement
 * beyond scrollFactor becomes a drag that moves contentY, and release turns the last mouse delta
 * into inertia. While not dragging, Update decays inertia, springs the list back inside the area
 * and places the scrollbar. OnGUI then draws the visible rows through DoScrollArea inside a group
 * set between the top and bottom bars.
 */
using System;
using UnityEngine;
public class GeneralUsageGuiListScroller : MonoBehaviour
{
	public StandardGUI guiController;
	private Rect topBarRect = new Rect(0, 0, 1024, 46);
	private Rect bottomBarRect = new Rect(0, 436, 1024, 46);
	private float dummyOffset = 30;
	private float dummyOffsetScrollbar = 30;
	/// <summary>
	/// Its height is the row pitch used by Update and DoScrollArea: 42, or 84 once Start doubles it
	/// on a 960-wide screen. Start sets its width to Screen.width - 3.
	/// </summary>
	private Rect levelSelectionListScrollAreaRect = new Rect(0, 0, 477, 42); // depends on screen Rect
	private Rect screenRect = new Rect(0, 0, 480, 320);
	private int buttonSpacing = 0;
	private float totalX;
	private float totalY;
	public Texture2D bgTexture;
	GameController globalGameController;
	private float contentX;
	/// <summary>
	/// Vertical offset of the first row inside the clipped group. 0 shows the top of the list, and
	/// negative values scroll further down.
	/// </summary>
	private float contentY;
	private int buttonHeight = 23;
	private int buttonCount;
	private float contentWidth;
	private float contentHeight;
	public float scrollAreaWidth = 0;
	public float scrollAreaHeight = 213;
	public float scrollAreaOffsetY = 63;
	public float scrollAreaBorderGraphicsHeight = 44;
	private bool shouldhandleMouseMoveLeaderboard;
	//basic graphics
	public Texture iphoneGUIMenuBarBgHorizontal;
	public Texture iphoneGUIScoreListItemBar1;
	public Texture iphoneGUIScoreListItemBar2;
	public Texture iphoneGUIFullScrollbar;
	
	public Texture iphoneGUIScrollbarTop;
	public Texture iphoneGUIScrollbarMiddle;
	public Texture iphoneGUIScrollbarBottom;
	
	private bool useInvertedVerticalScrolling = false;
	private GUITexture content;
	private GUITexture scrollBarV;
	private GUITexture scrollBarH;
	private float scrollBarVX;
	private float scrollBarVY;
	private float scrollBarVWidth;
	private float scrollBarVHeight;
	public float scrollFactor = 10;
	public bool useVertical = true;
	public bool useHorizontal = false;
	private bool isDragging = false;
	private Vector2 lastPos;
	private Vector2 firstPos;
	private Vector2 firstPanelPos;
	private Vector2 diff;
	/// <summary>
	/// Per-frame scroll velocity set on release, added to the content position and decayed each
	/// frame in Update.
	/// </summary>
	private Vector2 inertia;
	/// <summary>
	/// min and max are drag limits in the space of totalX/totalY, computed on each press. Past
	/// them, movement is damped.
	/// </summary>
	private Vector2 min;
	private Vector2 max;
	private float panelWidth;
	private float panelHeight;
	public bool initialized;
	private HighscoreListItemObject[] dataProviderArray;
	public bool hasErrorToShow;
	private string errorMessage;
	public AudioSource audioSource;
	private bool alreadyTriggeredSwitchToNextScene;

	//textures
	public Texture titleScreenBobTexture;
	public Texture textureMenuHeaderLabelLogo;
	
	//fonts
	public GUIStyle style;
	public GUIStyle styleBlackText;
	public GUIStyle buttonTextColor;
	public GUIStyle systemmessagefont;
	
	public GUIStyle customGuiGeneralUsageShimBgStyle;
	
	
	Vector2 listScroller = new Vector2();
	
	/// <summary>
	/// Field initializers run before this body, so the panel size starts from the default
	/// scrollAreaWidth (0) and scrollAreaHeight (213).
	/// </summary>
	public GeneralUsageGuiListScroller()
	{
		panelWidth = scrollAreaWidth;
		panelHeight = scrollAreaHeight;
	}

	public virtual void Awake()
	{
		globalGameController = GameController.GetInstance();
		// The AudioSource is taken from the GameController's object, not from this one.
		audioSource = (AudioSource)globalGameController.GetComponent(typeof(AudioSource));
		scrollBarVWidth = 7;
	}
	
	/// <summary>
	/// Example: 10 entries give contentHeight = 10 * 23 = 230. With panelHeight 213, the thumb
	/// height is 213 * 213 / 230 ≈ 197. Update later recomputes both from the row pitch.
	/// </summary>
	public virtual void initialize(UnityScript.Lang.Array resultArray)
	{
		if (resultArray.length > 0)
		{
			buttonCount = resultArray.length;
		}
		else
		{
			buttonCount = 0;
		}
		contentHeight = buttonCount * buttonHeight;
		scrollBarVX = scrollAreaWidth - (scrollBarVWidth + 1);
		scrollBarVY = scrollAreaOffsetY;
		// Thumb height is the track height times the visible fraction of the content. Mathf.Max
		// keeps it from going negative.
		scrollBarVHeight = panelHeight * Mathf.Max(0, panelHeight / contentHeight);
		dataProviderArray = (HighscoreListItemObject[])resultArray.ToBuiltin(typeof(HighscoreListItemObject));
		initialized = true;
	}
	
	/// <summary>
	/// Only resets the panel size from the current scroll-area size.
	/// </summary>
	public virtual void TapScroller(GUITexture content, double width, double height)
	{
		panelWidth = scrollAreaWidth;
		panelHeight = scrollAreaHeight;
	}
	
	public virtual GUITexture GetContent()
	{
		return content;
	}
	
	
	/// <summary>
	/// Draws the text 24 times, at every offset from -2 to 2 on both axes except the centre, in
	/// half-transparent white. It then draws the text itself on top in buttonTextColor, giving an
	/// outline.
	/// </summary>
	public virtual void writeTextWithOutline(string textToWrite, Rect posRec)
	{
		float offset = 2;
		// The style is copied so the colour change does not alter the shared systemmessagefont.
		GUIStyle guiStyleOutlineBlack = new GUIStyle(systemmessagefont);
		guiStyleOutlineBlack.normal.textColor = new Color(1f, 1f, 1f, 0.5f);
		for (int xOutlineOffset = (int)(- offset); xOutlineOffset <= offset; xOutlineOffset++)
		{
			for (int yOutlineOffset = (int)(- offset); yOutlineOffset <= offset; yOutlineOffset++)
			{
				if (xOutlineOffset != 0 || yOutlineOffset != 0)
				{
					Rect pos = new Rect(posRec.x + xOutlineOffset, posRec.y + yOutlineOffset, posRec.width, posRec.height);
					GUI.Label(pos, textToWrite, guiStyleOutlineBlack);
				}
			}
		}
		GUI.Label(posRec, textToWrite, buttonTextColor);
	}
	
	/// <summary>
	/// Totals are measured from the press point. Dragging starts only once the movement exceeds
	/// scrollFactor (10 by default), so a tap does not scroll. isDragging stays set until release.
	/// </summary>
	private void handleMouseMoveLeaderboard()
	{
		totalX = (Input.mousePosition.x - firstPos.x);
		totalY = (Input.mousePosition.y - firstPos.y);
		if (useVertical && Mathf.Abs(totalY) > scrollFactor)
		{
			isDragging = true;
		}
		if (useHorizontal && Mathf.Abs(totalX) > scrollFactor)
		{
			isDragging = true;
		}
		
		if (isDragging)
		{
			if (useVertical)
			{
				if (useInvertedVerticalScrolling)
				{
					// Rubber band: overshoot past a limit moves only by its square root. For
					// example, 16 pixels past min.y moves the list 4.
					if (totalY < min.y)
					{
						totalY = min.y - Mathf.Sqrt(min.y - totalY);
					}
					if (totalY > max.y)
					{
						totalY = max.y + Mathf.Sqrt(totalY - max.y);
					}
					contentY = firstPanelPos.y + totalY;
				}
				else
				{
					// Input.mousePosition grows upward while GUI y grows downward. Dragging the
					// finger up (positive totalY) therefore lowers contentY and moves the list up.
					contentY = firstPanelPos.y - totalY;
				}
			}
			if (useHorizontal)
			{
				if (totalX < min.x)
				{
					totalX = min.x - Mathf.Sqrt(min.x - totalX);
				}
				if (totalX > max.x)
				{
					totalX = max.x + Mathf.Sqrt(totalX - max.x);
				}
				contentX = firstPanelPos.x + totalX;
			}
		}
	}
	
	/// <summary>
	/// diff still holds the previous frame's mouse delta, because Update refreshes diff only after
	/// calling these handlers. Its sign is flipped in normal mode to match the contentY direction.
	/// </summary>
	private void handleMouseUpLeaderboard()
	{
		shouldhandleMouseMoveLeaderboard = false;
		isDragging = false;
		if (useVertical)
		{
			if (useInvertedVerticalScrolling)
			{
				inertia.y = diff.y;
			}
			else
			{
				inertia.y = - diff.y;
			}
		}
		if (useHorizontal)
		{
			inertia.x = diff.x;
		}
		
	}
	
	/// <summary>
	/// Resets inertia and records the press point and the content position. Example: contentY -50,
	/// contentHeight 420, area 213 give min.y = min(50, -257) = -257 and max.y = 50.
	/// </summary>
	private void handleMouseDownLeaderboard()
	{ 
		shouldhandleMouseMoveLeaderboard = true;
		inertia.y = 0;
		inertia.x = 0;
		firstPos.x = Input.mousePosition.x;
		firstPos.y = Input.mousePosition.y;
		firstPanelPos.x = contentX;
		firstPanelPos.y = contentY;
		min.x = Mathf.Min(- contentX, - contentWidth + scrollAreaWidth - contentX);
		min.y = Mathf.Min(- contentY, - contentHeight + scrollAreaHeight - contentY);
		max.x = - contentX;
		max.y = - contentY;
		scrollBarVHeight = scrollAreaHeight * Mathf.Max(0, scrollAreaHeight / contentHeight);
	}
	
	
	public virtual void Update()
	{
		// contentHeight is recomputed every frame from the row pitch, replacing the value set by
		// initialize.
		contentHeight = buttonCount * levelSelectionListScrollAreaRect.height;
		if (!this.gameObject.active)
		{
			return;
		}
		if (!this.enabled)
		{
			return;
		}
		if (initialized)
		{
			scrollAreaWidth = levelSelectionListScrollAreaRect.width;
			scrollAreaWidth = levelSelectionListScrollAreaRect.width;
			float scrollBarRightAlignOffset = 5;
			if (Screen.width >= 960)
			{
				scrollBarRightAlignOffset = 10;
			}
			// Example on a 480-wide screen: the area width is 477, so max(474, 480 - 12 = 468) =
			// 474. Capping at Screen.width - 8 then gives x = 472.
			scrollBarVX = Mathf.Min((Screen.width - 8), Mathf.Max((levelSelectionListScrollAreaRect.x + levelSelectionListScrollAreaRect.width - 3), (levelSelectionListScrollAreaRect.x + screenRect.width - (scrollBarVWidth + scrollBarRightAlignOffset))));
			scrollBarVHeight = scrollAreaHeight * Mathf.Max(0, scrollAreaHeight / contentHeight);
			// Press, release and move run before diff is updated. This order keeps diff at release
			// equal to the last full frame's movement.
			if (Input.GetMouseButtonDown(0))
			{
				handleMouseDownLeaderboard();
			}
			if (Input.GetMouseButtonUp(0))
			{
				handleMouseUpLeaderboard();
			}
			if (shouldhandleMouseMoveLeaderboard)
			{
				handleMouseMoveLeaderboard();
			}
			diff.y = Input.mousePosition.y - lastPos.y;
			diff.x = Input.mousePosition.x - lastPos.x;
			lastPos.y = Input.mousePosition.y;
			lastPos.x = Input.mousePosition.x;
			if (!isDragging)
			{
				if (useVertical)
				{
					// Overscroll at the top shrinks by 20% per frame and snaps to 0 below 1 (40 →
					// 32 → 25.6 …).
					if (contentY > 0)
					{
						inertia.y = 0;
						contentY = contentY * 0.8f;
						if (contentY < 1)
						{
							contentY = 0;
						}
					}
					// Past the bottom, the target is scrollAreaHeight - contentHeight. A gap
					// larger than 1 closes by 20% per frame, and a smaller one snaps exactly.
					if (contentHeight >= scrollAreaHeight && contentY < scrollAreaHeight - contentHeight)
					{
						inertia.y = 0;
						double topOffset = scrollAreaHeight - contentHeight;
						double oldDiffY = topOffset - contentY;
						if (oldDiffY > 1)
						{
							oldDiffY *= 0.2f;
						}
						contentY = (float)(contentY + oldDiffY);
					}
					// A list shorter than the area is pulled back to the top instead of the bottom
					// limit.
					if (contentHeight < scrollAreaHeight && contentY < 0)
					{
						inertia.y = 0;
						contentY = contentY * 0.8f;
						if (contentY > -1)
						{
							contentY = 0;
						}
					}
					// Inertia moves the list while its magnitude exceeds 0.5 pixel per frame,
					// losing 5% each frame.
					if (Mathf.Abs(inertia.y) > 0.5f)
					{
						contentY += inertia.y;
						inertia.y = inertia.y * 0.95f;
					}
					else
					{
						inertia.y = 0;
					}
					// The thumb top follows the scrolled fraction -contentY / contentHeight of the
					// area height. It is clamped so the thumb stays within the track, then shifted
					// by dummyOffsetScrollbar. Example: contentY -100, contentHeight 420, height
					// 213 give ≈ 50.7 below the area top.
					scrollBarVY = Mathf.Min(levelSelectionListScrollAreaRect.y + scrollAreaHeight - scrollBarVHeight, Mathf.Min(levelSelectionListScrollAreaRect.y + scrollAreaHeight + scrollAreaBorderGraphicsHeight - scrollBarVHeight, Mathf.Max(levelSelectionListScrollAreaRect.y, levelSelectionListScrollAreaRect.y + scrollAreaHeight * Mathf.Min(1, -contentY / contentHeight)))) + dummyOffsetScrollbar;
				}
				if (useHorizontal)
				{
					if (contentX > 0)
					{
						inertia.x = 0;
						contentX = contentX * 0.8f;
						if (contentX < 1)
						{
							contentX = 0;
						}
					}
					if (contentWidth >= scrollAreaWidth && contentX < scrollAreaWidth - contentWidth)
					{
						inertia.x = 0;
						double leftOffset = scrollAreaWidth - contentWidth;
						double oldDiffX = leftOffset - contentX;
						if (oldDiffX > 1)
						{
							oldDiffX *= 0.2f;
						}
						contentX = (float)(contentX + oldDiffX);
					}
					if (contentWidth < scrollAreaWidth && contentX < 0)
					{
						inertia.x = 0;
						contentX = contentX * 0.8f;
						if (contentX > -1)
						{
							contentX = 0;
						}
					}
					// The horizontal axis stops inertia below 1 pixel per frame instead of 0.5.
					if (Mathf.Abs(inertia.x) > 1)
					{
						contentX += inertia.x;
						inertia.x = inertia.x * 0.95f;
					}
					else
					{
						inertia.x = 0;
					}
				}
			}
			else if (useVertical)
			{
				// While dragging, only the scrollbar is repositioned. The spring-back and inertia
				// wait until release.
				scrollBarVY = Mathf.Min(levelSelectionListScrollAreaRect.y + scrollAreaHeight - scrollBarVHeight, Mathf.Min(levelSelectionListScrollAreaRect.y + scrollAreaHeight + scrollAreaBorderGraphicsHeight - scrollBarVHeight, Mathf.Max(levelSelectionListScrollAreaRect.y, levelSelectionListScrollAreaRect.y + scrollAreaHeight * Mathf.Min(1, -contentY / contentHeight)))) + dummyOffsetScrollbar;
			}
			
		}
		
	}
	
	/// <summary>
	/// Rect is a struct, so the caller must assign the returned copy.
	/// </summary>
	public virtual Rect MultiplyRectBy(Rect myRect, float factor)
	{
		myRect.x = myRect.x * factor;
		myRect.y = myRect.y * factor;
		myRect.width = myRect.width * factor;
		myRect.height = myRect.height * factor;
		
		return myRect;
	}
	
	public virtual void Start()
	{
		// Only a screen exactly 960 wide doubles the bar rects, screenRect, row pitch and offsets.
		// The bottom bar is then pinned to the screen bottom for any size.
		levelSelectionListScrollAreaRect.width = Screen.width - 3;
		dummyOffsetScrollbar = 46;
		if (Screen.width == 960)
		{
			topBarRect = MultiplyRectBy(topBarRect, 2);
			bottomBarRect = MultiplyRectBy(bottomBarRect, 2);
			screenRect = screenRect = MultiplyRectBy(screenRect, 2);
			levelSelectionListScrollAreaRect.height = levelSelectionListScrollAreaRect.height * 2;
			dummyOffset *= 2;
			dummyOffsetScrollbar = 90;
		}
		bottomBarRect.y = Screen.height - bottomBarRect.height; //place at the bottom of screen
	}
	
	
	public virtual void showErrorMessage(string incomingErrorMessage)
	{
		// OnGUI shows this only while initialized is false.
		errorMessage = incomingErrorMessage;
		hasErrorToShow = true;
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = GUI.skin = guiController.mySkin;

		if (bgTexture)
		{
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgTexture);
		}
		// The list height is recomputed on every GUI pass as the gap between the bars, and Update
		// reads it too. Example: a 320-high screen puts the bottom bar at 274, giving 274 - 46 =
		// 228.
		scrollAreaOffsetY = topBarRect.height;
		scrollAreaHeight = bottomBarRect.y - (topBarRect.y + topBarRect.height);
		if (initialized)
		{
			GUI.depth = 2;
			
			if (dataProviderArray.Length > 0)
			{
				// The group clips rows to the list area and makes its top the y origin that
				// DoScrollArea draws from.
				GUI.BeginGroup(new Rect(levelSelectionListScrollAreaRect.x, topBarRect.y + topBarRect.height, levelSelectionListScrollAreaRect.width, scrollAreaHeight), string.Empty);
				DoScrollArea();
				GUI.EndGroup();
			}
			else
			{
				GUI.Label(new Rect(Screen.width/2 - 145, 140, 390, 60), "couldn't load highscores for this mode ", GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
			}
		}
		else
		{
			if (hasErrorToShow)
			{
				GUI.Label(new Rect(Screen.width/2 - 225, 140, 450, 100), errorMessage, style);
			}
			else
			{
				GUI.Label(new Rect(Screen.width/2 - 110, 140, 220, 60), "loading highscores \n      please wait", GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
			}
		}
		// The scrollbar is drawn only when the content is taller than the area.
		if (initialized && contentHeight > scrollAreaHeight) //any content that needs scrolling at all?
		{
			float scrollbarAlpha = 0.7f;
			Color c = GUI.color;
			c.a = scrollbarAlpha;
			GUI.color = c;
			// Built from a 3-pixel top cap, a stretched middle and a 3-pixel bottom cap, at 70%
			// alpha. The middle is skipped when the thumb is 6 pixels or less, and alpha returns
			// to 1 afterwards.
			GUI.DrawTexture(new Rect(scrollBarVX, scrollBarVY, scrollBarVWidth, 3), iphoneGUIScrollbarTop, ScaleMode.StretchToFill, true, 0);
			if (scrollBarVHeight > 6)
			{
				GUI.DrawTexture(new Rect(scrollBarVX, scrollBarVY + 3, scrollBarVWidth, scrollBarVHeight - 6), iphoneGUIScrollbarMiddle, ScaleMode.StretchToFill, true, 0);
			}
			GUI.DrawTexture(new Rect(scrollBarVX, (scrollBarVY + Mathf.Max(3, (scrollBarVHeight - 3))), scrollBarVWidth, 3), iphoneGUIScrollbarBottom, ScaleMode.StretchToFill, true, 0);
			float onAlpha = 1;
			Color c2 = GUI.color;
			c2.a = onAlpha;
			GUI.color = c2;
		}
		
	}
	
	/// <summary>
	/// Row i is placed at contentY + i * pitch. Rows lying more than pitch + 20 above the area, or
	/// starting at or below its bottom, are skipped. Example: with pitch 42 and contentY -100, row
	/// 0 (-100) is skipped and row 1 (-58) is drawn.
	/// </summary>
	public virtual void DoScrollArea()
	{
		float oldContentDrawY = 0;
		for (int i = 0; i < buttonCount; i++)
		{
			HighscoreListItemObject selectionListItemObject = dataProviderArray[i];
			if (selectionListItemObject != null)
			{
				//calc draw Y!
				float contentDrawY = contentY + i * (levelSelectionListScrollAreaRect.height + buttonSpacing);
				if (contentDrawY > - levelSelectionListScrollAreaRect.height - 20 && contentDrawY - levelSelectionListScrollAreaRect.height + levelSelectionListScrollAreaRect.height < scrollAreaHeight)
				{
					Texture tex2d = null;
					// Even and odd rows alternate between the two bar textures. Each bar is drawn
					// 23 pixels taller than the pitch.
					if (i % 2 == 0)
					{
						tex2d = iphoneGUIScoreListItemBar1;
					}
					else
					{
						tex2d = iphoneGUIScoreListItemBar2;
					}
					GUI.DrawTexture(new Rect(0, contentDrawY, Screen.width, levelSelectionListScrollAreaRect.height + 23), tex2d, ScaleMode.StretchToFill, true, 0);
					//if username not empty, show stuff
					if (!String.IsNullOrEmpty(selectionListItemObject.username))
					{
						GUI.color = Color.white;
						GUI.Label(new Rect(5, contentDrawY + 10, 120, buttonHeight), (i + 1) + string.Empty, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
						GUI.color = Color.black;
						GUI.Label(new Rect(105, contentDrawY + 10, 270, buttonHeight + 2), selectionListItemObject.username, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
						GUI.Label(new Rect(Screen.width - 170, contentDrawY + 10, 120, buttonHeight), selectionListItemObject.score, GUI.skin.GetStyle("challengeSelectionButtonLabelStyle"));
						GUI.color = Color.white;
					}
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
