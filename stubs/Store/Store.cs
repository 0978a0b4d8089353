// Stand-in of the app store's purchase of the full game, outside code: it answers unpaid.
using UnityEngine;

public static class Store
{
	/// <summary>Asks for the purchase; true when it was paid.</summary>
	public static bool BuyFullGame()
	{
		Debug.Log("Store: full game not paid");
		return false;
	}
}
