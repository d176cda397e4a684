// Stand-in for Prime31's GoogleIABManager: the billing events, raised by the GoogleIAB stand-in.
using System;
using System.Collections.Generic;

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void OnBillingSupported()
	{
		if( billingSupportedEvent != null )
			billingSupportedEvent();
	}

	internal static void OnQueryInventory( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		if( queryInventorySucceededEvent != null )
			queryInventorySucceededEvent( purchases, skus );
	}

	/// <summary>
	/// These events fire synchronously inside the GoogleIAB call here; the real plug-in raises them
	/// later, from native callbacks.
	/// </summary>
	internal static void OnPurchase( string sku, bool paid )
	{
		if( paid )
		{
			GooglePurchase purchase = new GooglePurchase();
			purchase.productId = sku;
			if( purchaseSucceededEvent != null )
				purchaseSucceededEvent( purchase );
		}
		else if( purchaseFailedEvent != null )
			purchaseFailedEvent( "Purchase not paid" );
	}
}
