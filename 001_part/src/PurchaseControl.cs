using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// General control class for setting up and handling purchases.
/// </summary>
public class PurchaseControl : MonoBehaviour 
{
	public event Action<string> PurchaseSucceededEvent;
	public event Action PurchaseCancelledEvent;

	public static PurchaseControl inst;

	// Apple purchase product array
	public string[] appleProductIDs;

	// Android purchase product key, and purchase product array
	public string androidKey;
	private List<GooglePurchase> purchases;
	private List<GoogleSkuInfo> googleItems;
	
	// The product IDs for the Google Android in-app items. Google requires you supply this
	// in order to query the inventory to see if it matches.
	public string[] androidSKUs;
			
	void Awake()
	{
		// First instance wins: any later PurchaseControl destroys its own GameObject and stays out
		// of inst.
		if(inst != null)
		{
			Destroy(gameObject);
			return;
		}
		else
			inst = this;
	}
	
	void Start()
	{
		// This code initializes the Android billing plugin
		InitializeAndroid();
	}
	
	// Android Billing Plugin code
	void InitializeAndroid()
	{
		purchases = new List<GooglePurchase>();
		
		// Handlers are attached before init so that no billing callback is missed.
		GoogleIABManager.billingSupportedEvent += AndroidBillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += AndroidBillingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;
		GoogleIABManager.queryInventorySucceededEvent += AndroidQueryInventorySucceededEvent;
		GoogleIABManager.purchaseFailedEvent += AndroidPurchaseFailedEvent;
		
		GoogleIAB.init(androidKey);
	}
	
	public bool IsStoreAvailable()
	{						
		// googleItems stays null until an inventory query succeeds. Until then, every call asks
		// for the inventory again and reports the store as unavailable.
		if(googleItems == null)
		{
			GoogleIAB.queryInventory(androidSKUs);
			return false;		
		}
		else
			return true;
	}

	public bool HasPurchased(string productID)
	{
		if(IsStoreAvailable() == false)
			return false;

		bool checkStoredValue = false;

		if(purchases != null)
		{
			for(int i=0; i<purchases.Count; i++)
			{
				if(purchases[i].productId == productID)
				{
					// An owned item found in the live inventory is also stored under its own ID.
					// This is the same form that PurchaseSucceeded writes and that the
					// stored-value check compares against.
					PlayerPrefsSecure.SetString(productID, productID);
					return true;
				}
			}		
		}
		else
		{
			// The stored record is consulted only when purchases is null. Start sets purchases to
			// an empty list.
			checkStoredValue = true;
		}

		if(checkStoredValue)
		{
			// Check stored value
			if(PlayerPrefsSecure.GetString(productID) == productID)
			{
				return true;
			}
		}

		// Return false if we didn't detect a match
		return false;

	}
	
	public void PurchaseProduct(string productID)
	{
		if(IsStoreAvailable())
		{
			Debug.Log("Attempting to purchase product: " + productID);
			
			GoogleIAB.purchaseProduct(productID);
		}

	}
	
	public void PurchaseSucceeded(string productID)
	{		
		PlayerPrefsSecure.SetString(productID, productID);

		if(PurchaseSucceededEvent != null)
			PurchaseSucceededEvent(productID);
	}
	
	void AndroidBillingSupportedEvent()
	{	
		Debug.Log("Billing is supported");

		GoogleIAB.queryInventory(androidSKUs);
	}
	
	void AndroidBillingNotSupportedEvent(string error)
	{		
		Debug.Log("Billing not supported - " + error);
	}
	
	/// <summary>
	/// Consumables still in the inventory are consumed and credited again on every inventory
	/// refresh.
	/// </summary>
	void AndroidQueryInventorySucceededEvent(List<GooglePurchase> inPurchases, List<GoogleSkuInfo> skus)
	{
		purchases=inPurchases;

		googleItems = skus;

		// Check if any current purchases are consumable
		for(int i=0; i<purchases.Count; i++)
		{
			if(CheckIfConsumable(purchases[i].productId))
			{
				// Consume the item
				ConsumeProduct(purchases[i].productId);
			}
		}	
	}

	bool CheckIfConsumable(string productID)
	{
		Debug.Log("Checking if consumable");

		for(int i=0; i<googleItems.Count; i++)
		{
			if(productID == googleItems[i].productId)
			{
				Debug.Log("Found matching sku and type is - " + googleItems[i].type);

				// The type is compared case-insensitively. The search stops at the first SKU with
				// a matching ID.
				if(googleItems[i].type.ToLower() == "consumable")
				{
					return true;
				}

				break;
			}
		}

		return false;
	}

	void ConsumeProduct(string productID)
	{
		GoogleIAB.consumeProduct(productID);

		// Consuming also reports success, so consumables write the stored record and raise
		// PurchaseSucceededEvent too.
		PurchaseSucceeded(productID);
	}
	
	void AndroidPurchaseSucceededEvent(GooglePurchase purchase) 
	{
		if(CheckIfConsumable(purchase.productId))
		{
			ConsumeProduct(purchase.productId);
		}
		else
		{
			PurchaseSucceeded(purchase.productId);

			// Non-consumables trigger a new inventory query so that purchases includes the new
			// item.
			GoogleIAB.queryInventory(androidSKUs);
		}
	}
	
	void AndroidPurchaseFailedEvent(string error)
	{
		// Every failure is reported as a cancellation, and the error text is not passed on.
		if(PurchaseCancelledEvent != null)
			PurchaseCancelledEvent();
	}
}
