/*
 * Submits and fetches scores over HTTP GET with Unity's WWW inside coroutines, reporting each
 * outcome through SendMessage on this GameObject. The receiver is optional. postScore signs
 * username, score and secretKey with an MD5 sum and puts every value in the query string.
 * getScores turns a newline-separated, pipe-delimited reply into HighscoreListItemObject entries
 * and sends them under onHighscoreResultsArrived, while request errors go to
 * onHighscoreResultsRetrievingError.
 */
using System;
using System.Collections;
using UnityEngine;
public class HSController : MonoBehaviour
{
	private string secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server
	private string addScoreUrl = "http://highscores.example/php/addstuntmanbobscore.php?"; // be sure to add a ? to your url
	private string highscoreUrl = "http://highscores.example/php/displaystuntmanbobscore.php?";
	
	public virtual void Awake()
	{
	}
	
	
	public virtual void Start()
	{
	}
	
	// remember to use StartCoroutine when calling this function!
	public virtual IEnumerator  postScore(string username, float score, string country, int levelNum, string gamemode, string deviceidentifier, string entryDate, string geklautesspiel, int totalPlayTime, int amountOfTries, int highestReachedLevel, int collectibleStarsCount, int collectible1Count, int collectible2Count, int collectible3Count, int collectible4Count, int collectible5Count)
	{
		//This connects to a server side php script that will add the name and score.
		// Supply it with a string representing the players name and the players score.
		string hash = Md5.Md5Sum(username + score + secretKey);
		string highscore_url = addScoreUrl + "username=" + WWW.EscapeURL(username) + "&country=" + country + "&gamemode=" + gamemode + "&levelnumber=" + levelNum + "&score=" + score + "&deviceidentifier=" + deviceidentifier + "&entryDate=" + WWW.EscapeURL(entryDate) + "&geklautesspiel=" + geklautesspiel + "&hash=" + hash + "&totalPlayTime=" + totalPlayTime + "&amountOfTries=" + amountOfTries + "&highestReachedLevel=" + highestReachedLevel  + "&collectibleStarsCount=" + collectibleStarsCount + "&collectible1Count=" + collectible1Count + "&collectible2Count=" + collectible2Count + "&collectible3Count=" + collectible3Count + "&collectible4Count=" + collectible4Count + "&collectible5Count=" + collectible5Count;
		Debug.Log("highscore_url:" + highscore_url);

	
		WWW hs_post = new WWW(highscore_url);
		// Yielding the WWW object resumes the coroutine once the request has finished.
		yield return hs_post;
		
		// A non-empty error string sends onHighscoreSubmittingError with that text. Otherwise
		// onHighscoreSubmittingSuccess receives the string "true".
		if (!String.IsNullOrEmpty(hs_post.error))
		{
		    this.gameObject.SendMessage("onHighscoreSubmittingError", hs_post.error, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			this.gameObject.SendMessage("onHighscoreSubmittingSuccess","true", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// remember to use StartCoroutine when calling this function!
	public virtual IEnumerator  getScores(string offsetAtGameModeWithName)
	{
		if (String.IsNullOrEmpty(offsetAtGameModeWithName))
		{
			// An empty or null mode falls back to "cannonball".
			offsetAtGameModeWithName = "cannonball";
		}
		string gamemode = offsetAtGameModeWithName;
		string highscore_url = highscoreUrl + "gamemode=" + gamemode;
		WWW hs_get = new WWW(highscore_url);
		yield return hs_get;
		
		if (!String.IsNullOrEmpty(hs_get.error))
		{
			Debug.Log("hs get error");
		    this.gameObject.SendMessage("onHighscoreResultsRetrievingError", "There was an error getting the high score: \n" + hs_get.error, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			UnityScript.Lang.Array highscoreListItemsArray = new UnityScript.Lang.Array();
			string hs_data = hs_get.text;
			// A reply without any '|' is treated as no results. The receiver then gets an empty
			// array, the same as when no line parses.
			if (!String.IsNullOrEmpty(hs_data) && hs_data.IndexOf("|") != - 1)
			{				
				string[] entryLinesArray = null;
				// A trailing newline yields an empty last line, which the check below skips.
				if (hs_data.IndexOf("\n") != - 1)
				{
					entryLinesArray = hs_data.Split(new char[]{'\n'});
				}
				else
				{
					entryLinesArray = new string[]{hs_data};
				}
				for (int i = 0; i < entryLinesArray.Length; i++)
				{
					string entryLine = entryLinesArray[i];
					if (!String.IsNullOrEmpty(entryLine))
					{
						string[] currentHsObjectArray = entryLine.Split(new char[]{'|'});
						// Lines with fewer than 8 fields are dropped and extra fields are ignored.
						// The order is username, score, country, level, mode, device identifier,
						// entry date and geklautesspiel.
						if (currentHsObjectArray != null && currentHsObjectArray.Length >= 8)
						{
							string username = currentHsObjectArray[0];
							string score = currentHsObjectArray[1];
							string country = currentHsObjectArray[2];
							string levelNum = currentHsObjectArray[3];
							string gamemodeString = currentHsObjectArray[4];
							string deviceIdentifier = currentHsObjectArray[5];
							string entryDate = currentHsObjectArray[6];
							string geklautesspiel = (string)currentHsObjectArray[7];
							HighscoreListItemObject hitem = new HighscoreListItemObject();
							hitem.username = username;
							hitem.score = score;
							hitem.country = country;
							hitem.levelNum = levelNum;
							hitem.gamemode = gamemodeString;
							hitem.deviceidentifier = deviceIdentifier;
							hitem.entryDate = entryDate;
							hitem.geklautesspiel = geklautesspiel;
							highscoreListItemsArray.push(hitem);
						}
					}
				}

				this.gameObject.SendMessage("onHighscoreResultsArrived", highscoreListItemsArray, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				Debug.Log("no resultserror");
				this.gameObject.SendMessage("onHighscoreResultsArrived", new UnityScript.Lang.Array(), SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
