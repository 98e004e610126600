// Stand-in for the Google Play billing plug-in (GoogleIAB, GoogleIABManager, GoogleSkuInfo, GooglePurchase).
// No store is reached and nothing is ever paid: an inventory query reports no products and no purchase
// completes. Only a test's own call may put products in the inventory (GoogleIAB.Products).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;

public class GoogleSkuInfo
{
	public string productId;
	public string price;
}

public class GooglePurchase
{
	public string productId;
}

public class GoogleIAB
{
	/// <summary>The products the store would report; empty, as for an unpaid app with no store.</summary>
	public static List<GoogleSkuInfo> Products = new List<GoogleSkuInfo>();
	/// <summary>Every product asked for, in order; none of them is bought.</summary>
	public static List<string> PurchaseRequests = new List<string>();

	public static void init(string publicKey)
	{
		GoogleIABManager.Create();
	}

	/// <summary>The reply comes on a later frame, through GoogleIABManager, as the plug-in's does.</summary>
	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.pendingQueries++;
	}

	public static void purchaseProduct(string sku)
	{
		PurchaseRequests.Add(sku);
		Runtime.Print("GoogleIAB: purchase of " + sku + " not completed (unpaid)");
	}

	public static void consumeProduct(string sku)
	{
		Runtime.Print("GoogleIAB: consume " + sku + " (nothing owned)");
	}
}

/// <summary>The plug-in's event object: it makes its own kept game object, as the plug-in does, and raises the replies.</summary>
public class GoogleIABManager : MonoBehaviour
{
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	internal static int pendingQueries;
	static GoogleIABManager instance;

	internal static void Create()
	{
		if (instance != null)
			return;
		GameObject g = new GameObject("GoogleIABManager");
		instance = g.AddComponent<GoogleIABManager>();
		DontDestroyOnLoad(g);
	}

	void Update()
	{
		for (; pendingQueries > 0; pendingQueries--)
			if (queryInventorySucceededEvent != null)
				queryInventorySucceededEvent(new List<GooglePurchase>(), new List<GoogleSkuInfo>(GoogleIAB.Products));
	}
}
