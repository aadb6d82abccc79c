// Stand-in for prime31's Android billing plug-in (no store here): the store answers unpaid, so a purchase fails and a restore restores nothing.
using System;

public static class IABAndroid
{
	public static void init(string publicKey)
	{
		IABAndroidManager.RaiseBillingSupported(true);
	}

	public static void purchaseProduct(string productId)
	{
		Console.WriteLine("[Billing] buy " + productId + ": not paid");
		IABAndroidManager.RaisePurchaseFailed(productId);
	}

	public static void restoreTransactions()
	{
		Console.WriteLine("[Billing] restore: nothing to restore");
		IABAndroidManager.RaiseTransactionsRestored();
	}
}
