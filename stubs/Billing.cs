// Stands in for the Android plug-in's billing (GPaymnetManagerExample): nothing is sold, a purchase stays unpaid.
// Only a test may let purchases go through (TestPurchasesGoThrough); the bought pack then goes to the scene's
// ShopCoinsManager, as the store's purchase callback does.
using UnityEngine;

public class GPaymnetManagerExample
{
	public static bool IsInitialized;
	public static bool TestPurchasesGoThrough;
	public static string LastSku;

	public static void init() { IsInitialized = true; }

	public static void purchase(string sku)
	{
		LastSku = sku;
		if (!TestPurchasesGoThrough) return;
		ShopCoinsManager shop = Object.FindObjectOfType<ShopCoinsManager>();
		if (shop == null) return;
		if (sku == "sfs_coins_01") shop.GetCoins1();
		else if (sku == "sfs_coins_02") shop.GetCoins2();
		else if (sku == "sfs_coins_03") shop.GetCoins3();
	}
}
