// Stand-in for Prime31's Google In-App Billing plug-in (GoogleIAB): billing is supported, the store lists
// the SKUs asked for, and purchases are not paid unless a test has called PayForTests(true).
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	static bool paying;

	// Only for tests: makes purchaseProduct pay (true) or fail unpaid (false, the default).
	public static void PayForTests( bool pay )
	{
		paying = pay;
	}

	public static void init( string publicKey )
	{
		GoogleIABManager.OnBillingSupported();
	}

	public static void queryInventory( string[] skus )
	{
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		if( skus != null )
		{
			foreach( string sku in skus )
			{
				GoogleSkuInfo info = new GoogleSkuInfo();
				info.productId = sku;
				info.type = sku.StartsWith( "bread_purchase.0" ) ? "consumable" : "inapp";
				infos.Add( info );
			}
		}
		GoogleIABManager.OnQueryInventory( new List<GooglePurchase>(), infos );
	}

	public static void purchaseProduct( string sku )
	{
		Debug.Log( "Google billing: purchase " + sku + ( paying ? " paid" : " not paid" ) );
		GoogleIABManager.OnPurchase( sku, paying );
	}

	public static void consumeProduct( string sku )
	{
		Debug.Log( "Google billing: consumed " + sku );
	}
}
