/*
 * Holds the settings of one game mode as public fields for other code to read, such as the pause
 * menu's checks of isLevelBased and allowsScoreSubmit and the instruction panel's label texts.
 */
using UnityEngine;
using System;

[Serializable]
public class GameMode {
	
	public bool		isLevelBased;
	
	public string	infoLabelText;
	public string	smallInfoLabelText;
	
	public string	challengeModeLabelName;
	public string	targetChallengeSceneName;
	public string	hSListIdName;
	public int		levelCount;
	
	public string	unlockedLevelsPlayerPrefsVarname;
	public int		unlockedLevelsCount;
	
	public bool		hasHighscoreList;
	public bool		currentGameModeIsInOwnScene;
	
	public Texture2D	modeIcon;
	
	public bool		allowsScoreSubmit;
	public bool		shouldShowInModeSelectionList;
	
	/// <summary>
	/// Arguments map to fields by name: label, scene, list id, level count, prefs name, unlocked
	/// count, four flags, the icon, then shouldShowInModeSelectionList. infoLabelText and
	/// smallInfoLabelText are not parameters and start as empty strings.
	/// </summary>
	public GameMode (string paramChallengeModeLabelName, string paramTargetChallengeSceneName, string paramHSListIdName, int paramLevelCount, string paramUnlockedLevelsPlayerPrefsVarname, int paramUnlockedLevelsCount, bool paramHasHighscoreList, bool paramCurrentGameModeIsInOwnScene, bool paramIsLevelBased, bool paramAllowsScoreSubmit, Texture2D paramModeIcon, bool paramShouldShowInModeSelectionList)
	{	
		infoLabelText					= "";
		smallInfoLabelText				= "";
		challengeModeLabelName			= paramChallengeModeLabelName;
		targetChallengeSceneName		= paramTargetChallengeSceneName;
		levelCount						= paramLevelCount;
		unlockedLevelsPlayerPrefsVarname= paramUnlockedLevelsPlayerPrefsVarname;
		unlockedLevelsCount				= paramUnlockedLevelsCount;
		hasHighscoreList				= paramHasHighscoreList;
		currentGameModeIsInOwnScene		= paramCurrentGameModeIsInOwnScene;
		isLevelBased					= paramIsLevelBased;
		shouldShowInModeSelectionList	= paramShouldShowInModeSelectionList;
		modeIcon						= paramModeIcon;
		allowsScoreSubmit				= paramAllowsScoreSubmit;
		hSListIdName					= paramHSListIdName;
	}
}
