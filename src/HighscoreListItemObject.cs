/*
 * Holds one highscore row with every field as the raw string from the server reply. The list
 * scroller displays only username and score.
 */
using System;
using UnityEngine;
[Serializable]
public class HighscoreListItemObject
{
	public string username;
	public string score;
	public string country;
	public string levelNum;
	public string gamemode;
	public string deviceidentifier;
	public string entryDate;
	public string geklautesspiel;
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
