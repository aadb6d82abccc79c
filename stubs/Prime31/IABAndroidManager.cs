// Stand-in for prime31's Android billing event manager (no store here): the billing events; only a test's own call can answer a purchase paid.
#pragma warning disable 0414
using System;
using UnityEngine;

public class IABAndroidManager : MonoBehaviour
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSignatureVerifiedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseRefundedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	// For tests only: the store answers this product paid.
	public static void TestAnswerPaid(string productId)
	{
		Console.WriteLine("[Billing] buy " + productId + ": paid");
		if (purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent(productId);
		}
	}

	internal static void RaiseBillingSupported(bool supported)
	{
		if (billingSupportedEvent != null)
		{
			billingSupportedEvent(supported);
		}
	}

	internal static void RaisePurchaseFailed(string productId)
	{
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent(productId);
		}
	}

	internal static void RaiseTransactionsRestored()
	{
		if (transactionsRestoredEvent != null)
		{
			transactionsRestoredEvent();
		}
	}

	internal static void Reset()
	{
		billingSupportedEvent = null;
		purchaseSignatureVerifiedEvent = null;
		purchaseSucceededEvent = null;
		purchaseCancelledEvent = null;
		purchaseRefundedEvent = null;
		purchaseFailedEvent = null;
		transactionsRestoredEvent = null;
		transactionRestoreFailedEvent = null;
	}
}
