/*
 * Lets the player pick a costume from a grid of buttons and puts the chosen texture on the
 * character's renderer at once. OnGUI recomputes the grid position from the screen size on each
 * GUI event and draws every cell as a button, with the currently chosen one in the pressed style.
 * It then adds icons, lock images and buttons for going back or on to challenge selection. The
 * chosen index is stored in the GameController singleton, so it outlives this screen. OnEnable and
 * HideAssets switch the controller's menu bob model on and off around the screen's lifetime.
 */
using UnityEngine;

[System.Serializable]
public class MenuCharacterCustomization : MenuScreenBaseClass {
	public GameObject bobModelGO;
	public GameObject bobBodyForSkinning;

	public GUISkin guiSkinSystemFontSkin;
	
	public Texture2D[] avatarIcons;
		
	public int gridRowCount = 3;
	public int gridColumnCount = 4;
	/// <summary>
	/// OnGUI sets item width and height to 65 and recomputes both offsets on every call, so only
	/// the row count, column count and spacing keep their inspector values.
	/// </summary>
	public int gridItemWidth = 55;
	public int gridItemHeight = 55;
	public int gridOffsetX = 127;
	public int gridOffsetY;
	/// <summary>
	/// This gap is used on both axes, so with 65-pixel items the cells step 70 pixels in x and y.
	/// </summary>
	public int gridItemXSpacing = 5;
	
	
	/// <summary>
	/// These are kept as fields but used only as the column and row counters of the grid loop in
	/// OnGUI.
	/// </summary>
	private int countVar;
	private int countVar2;
	
	private GameController gameController;
	
	public Texture2D smallAvatarsTexture; 
	public GUIStyle customGuiGeneralUsageShimBgStyle;
	

	
	private GameController globalGameController;
	public GUIStyle styleBig;
	public GUIStyle systemmessagefontBig;

	
	
	private Renderer bobModelRenderer;
	
	private int screenWidth;
	private int screenHalfWidth;
	
	public Texture2D textureLockImage;
	
	public int adViewYOffset; //make variable that can be set in inspector
	
	public GUIStyle customGuiStyleTitleScreenPlayButtonStyle;
	public GUIStyle customGuiStyleTitleScreenPlayButtonPressedStyle;
	
	public GUIStyle style;
	public GUIStyle systemmessagefont;
			
	public AudioSource audioSource;
	
	
	public override void OnEnable()
	{
		alreadyTriggeredSwitchToNextScene = false;
		
		
		//if gameController was not already set in the awake function, look for it!
		if (!globalGameController) {
			globalGameController = GameController.GetInstance();
		}	
		
		if (globalGameController) {
		
			globalGameController.hidePreviousMenuScreen();
			globalGameController.currentMenuController = this;
			
			
			globalGameController.menuBobModelGO.SetActiveRecursively(true);
		}
	}
	
	
	public override void Awake()
	{
		// The chosen costume texture is written to this renderer's shared material, so
		// bobBodyForSkinning must be assigned in the inspector.
		bobModelRenderer = bobBodyForSkinning.GetComponent<Renderer>();	
			
		useGUILayout = false;
	}
		 
	public override void Start() {
	
		
		// audioSource is filled here, so the grid and navigation sounds depend on Start having run
		// before the first click.
		globalGameController = GameController.GetInstance();
		audioSource = globalGameController.GetComponent<AudioSource>();
		
		alreadyTriggeredSwitchToNextScene = false;
	}
	
	
	public override void writeTextWithOutline(string textToWrite, Rect posRec)
	{
		float myOutlineSize = 2;
		GUIStyle myOutlineStyle;
		myOutlineStyle = new GUIStyle(systemmessagefont);
		myOutlineStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		
		//border
		for (float i2 = -myOutlineSize; i2<= myOutlineSize; i2 +=2)
		{
	
			for (float k2= -myOutlineSize; k2<= myOutlineSize; k2+=2)
			{
				//don't repeat if x and y are 0
				if ( (i2 != 0) || (k2 !=0) )
				{
					Rect outlineRec2 = new Rect(posRec.x + i2  , posRec.y + k2, posRec.width, posRec.height);
					
					GUI.Label( outlineRec2,textToWrite, myOutlineStyle);
				}
			}		
		}
		
		GUI.Label( posRec, textToWrite, style);
		
    }
	
	public override void writeHeaderTextWithOutline(string textToWrite, Rect posRec)
	{
		float myOutlineSize = 2;
		
		
		GUIStyle myOutlineStyle;
		myOutlineStyle = new GUIStyle(systemmessagefontBig);
		myOutlineStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 0.35f);
		
		
		//border
		for (float i2 = -myOutlineSize; i2<= myOutlineSize; i2 +=1)
		{
	
			for (float k2= -myOutlineSize; k2<= myOutlineSize; k2+=1)
			{
				//don't repeat if x and y are 0
				if ( (i2 != 0) || (k2 !=0) )
				{
					Rect outlineRec2 = new Rect(posRec.x + i2  , posRec.y + k2, posRec.width, posRec.height);
					
					GUI.Label( outlineRec2,textToWrite, myOutlineStyle);
				}
			}		
		}
		
		GUI.Label( posRec, textToWrite, styleBig);
		
    }
	
	
	
	
	public override void OnGUI() {

		
		
		screenWidth = Screen.width;
		screenHalfWidth = (int)(screenWidth*0.5f);
		
		int screenHalfHeight = Screen.height/2;
		
		
		// Both branches pick 65, so the screen width has no effect on cell size.
		if (Screen.width> 480)
		{
			gridItemWidth = 65;
			gridItemHeight = 65;
		} else
		{
			gridItemWidth = 65;
			gridItemHeight = 65;
		}
		
		//calculate the gridOffting
		int totalGridWidth = gridColumnCount*gridItemWidth;
		// The height is computed from gridItemWidth, which matches the height only because both
		// are set to 65 above.
		int totalGridHeight = gridRowCount*gridItemWidth;
		
		// Example at 480 by 320: the width is 4*65 = 260, half is 130, so gridOffsetX = 240 - 130
		// = 110. The height is 3*65 = 195, integer halving gives 97, so gridOffsetY = 160 - 97 =
		// 63.
		gridOffsetX = (int)(screenHalfWidth - Mathf.Floor(totalGridWidth/2));
		gridOffsetY = (int)(screenHalfHeight - Mathf.Floor(totalGridHeight/2));
		
		
		
		
		//loop through the grid to fill it with buttons.
		
		int countVar3 = -1;
		// Cells whose linear index is above 9 still draw but cannot be chosen. In the default 4 by
		// 3 grid these are indices 10 and 11, the last two cells of the third row.
		int maxAllowedCostumeIndex = 9;
		int countVar4 = 0;
		
		GUIStyle currentCustomGuiStyleTitleScreenPlayButtonStyle = null;
		
	
		
		for (countVar2 = 0; countVar2< gridRowCount; countVar2++) //countVar2 is row/ y counter
		{
		
			for (countVar = 0; countVar< gridColumnCount; countVar++) //countVar is column/ x counter
			{
				
				// countVar3 becomes the row-major cell index, row*4 + column with the default
				// counts, so it runs from 0 to 11.
				countVar3++;
				
				if (GameController.GetInstance().GetChosenCostumeTextureIndex() != countVar3)
				{
					currentCustomGuiStyleTitleScreenPlayButtonStyle = customGuiStyleTitleScreenPlayButtonStyle;
				} else
				{
					currentCustomGuiStyleTitleScreenPlayButtonStyle = customGuiStyleTitleScreenPlayButtonPressedStyle;
				}
				

				
				// The index check comes after GUI.Button, so a cell above 9 still renders and
				// takes the click, but nothing is selected. A valid click stores the index and
				// sets the texture on the shared material, which also changes every other renderer
				// using that material.
				if (GUI.Button(new Rect(gridOffsetX + countVar*(gridItemWidth + gridItemXSpacing), gridOffsetY + countVar2 * (gridItemHeight + gridItemXSpacing), gridItemWidth, gridItemHeight), "", currentCustomGuiStyleTitleScreenPlayButtonStyle) && maxAllowedCostumeIndex >= countVar3) {
					audioSource.Play();
					
					GameController.GetInstance().SetChosenCostumeTextureIndex(countVar3);
					
					bobModelRenderer.sharedMaterial.mainTexture = GameController.GetInstance().GetChosenCostumeTexture();
				}
				
				
				// Only the first ten cells get an icon, so avatarIcons needs at least ten entries;
				// countVar4 equals countVar3 at this point.
				if (countVar4 <10)
				{
					GUI.DrawTexture(new Rect(gridOffsetX + countVar*(gridItemWidth + gridItemXSpacing), gridOffsetY + countVar2 * (gridItemHeight + gridItemXSpacing), 64,64), avatarIcons[countVar4]);
				}
				
				countVar4++;
				
			}
		
		}
		
	
		
		// Like the other screens, the header moves down by adViewYOffset.
		writeHeaderTextWithOutline("customize look",new Rect(Screen.width/2 - 100,10 + adViewYOffset,410,100));
		
		
		
		
		if (GUI.Button(new Rect(3,Screen.height - 42,116, 39), "", customGuiStyleTitleScreenPlayButtonStyle)) {
			audioSource.Play();
		
			
			alreadyTriggeredSwitchToNextScene = true;
			
			globalGameController.goOneMenuScreenBack();
			
		}
		
		writeTextWithOutline("<- back",new Rect(16,Screen.height - 33 ,210,100));
		
		
		// Unlike the back button, this one uses SetApplicationStateInOneFrame to open the
		// challenge selection menu.
		if (GUI.Button(new Rect(Screen.width -240, Screen.height - 42,236, 39), "", customGuiStyleTitleScreenPlayButtonStyle)) {
			audioSource.Play();
		
			
			alreadyTriggeredSwitchToNextScene = true;
			
			globalGameController.SetApplicationStateInOneFrame(ApplicationState.inChallengeSelectionMenu);
			
		}
		
		
		writeTextWithOutline("challenge selection ->",new Rect(Screen.width - 227,Screen.height - 33 ,210,100));
			

		// The group clips its contents to 270 by 135. Only that window of the 512 by 512 box shows
		// over the top of the grid, starting 322 pixels down into the box.
		GUI.BeginGroup(new Rect(gridOffsetX + 5,gridOffsetY , 270, 135), customGuiGeneralUsageShimBgStyle);
		GUI.Box( new Rect(0,-322, 512,512), smallAvatarsTexture, customGuiGeneralUsageShimBgStyle);
		GUI.EndGroup();
						
		// The lock images sit 140 pixels down (two 70-pixel rows) and 150 and 220 pixels across.
		// That places them on the third row's third and fourth cells, indices 10 and 11, which the
		// index check keeps unselectable.
		GUI.DrawTexture(new Rect(gridOffsetX + 10 + 140,gridOffsetY + 140,64,64), textureLockImage);
		GUI.DrawTexture(new Rect(gridOffsetX + 10 + 210,gridOffsetY + 140,64,64), textureLockImage);
						
	}
	
	/// <summary>
	/// Deactivates the bob model turned on in OnEnable before the base class hides the rest.
	/// </summary>
	public override void HideAssets()
	{
	
		globalGameController.menuBobModelGO.SetActiveRecursively(false);	
		
		base.HideAssets();
		
	}
}
