// Stand-in of the app store's purchase of the full game, outside code: it answers unpaid, unless a test has set it paid.
using UnityEngine;

public static class Store
{
	static bool paid;

	/// <summary>For tests only: what the next purchases answer.</summary>
	public static void SetPaidForTests(bool answer) { paid = answer; }

	/// <summary>Asks for the purchase; true when it was paid.</summary>
	public static bool BuyFullGame()
	{
		Debug.Log("Store: full game " + (paid ? "paid" : "not paid"));
		return paid;
	}
}
