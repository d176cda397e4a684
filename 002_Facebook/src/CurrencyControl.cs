/*
 * Tracks currency in two parts: a session count held in memory and a stored total in
 * PlayerPrefsSecure. Pickups add to the session count, and StoreCurrency folds it into the total
 * and clears it. Purchases add and store in one step. Listeners receive the combined total after
 * each increment.
 */
using UnityEngine;

public static class CurrencyControl
{
	private const string currencyPrefName = "Currency";
	
	public static int totalCurrencyCollected
	{
		get
		{
			return PlayerPrefsSecure.GetInt(currencyPrefName);
		}
		private set
		{	
			PlayerPrefsSecure.SetInt(currencyPrefName, value);
		}
	}
	
	private static int sessionCurrencyCollected = 0;
	
	public static event System.Action<int> CurrencyChangeEvent;
	
	/// <summary>
	/// Produces ids ending .01 to .04, whose positions match purchaseAmounts.
	/// </summary>
	public static string[] currencyPurchaseIds
	{
		get
		{
			string[] purchaseIds = new string[4];
			for(int i = 0; i < purchaseIds.Length; ++i)
			{
				purchaseIds[i] = "bread_purchase.0" + (i+1);
			}
			
			return purchaseIds;
		}
	}

	public static int[] purchaseAmounts
	{
		get
		{
			int[] amounts = {
							800,
							3000,
							8000,
					       16000};
			return amounts;
		}
	}
	
	public static void StoreCurrency()
	{
		// For example, a total of 100 with a session count of 5 stores 105 and resets the session
		// count to 0.
		totalCurrencyCollected += sessionCurrencyCollected;
		
		sessionCurrencyCollected = 0;
	}
	
	public static void CollectedCurrency()
	{
		IncrementSessionCurrency(1);
	}
	
	public static void CurrencyPurchased(string purchaseId)
	{
		string[] purchaseIds = currencyPurchaseIds;
		for(int i = 0; i < purchaseIds.Length; ++i)
		{
			// An id that matches nothing adds no currency.
			if(purchaseId == purchaseIds[i])
			{
				IncrementCurrency(purchaseAmounts[i]);
			}
		}		
	}
	
	
	public static void IncrementCurrency(int amount)
	{
		IncrementSessionCurrency(amount);
		StoreCurrency();
	}
	
	private static void IncrementSessionCurrency(int amount)
	{
		sessionCurrencyCollected += amount;
		// The reported value includes the unsaved session amount, so it is the same before and
		// after StoreCurrency.
		if(CurrencyChangeEvent != null) CurrencyChangeEvent(totalCurrencyCollected + sessionCurrencyCollected);
	}
}
