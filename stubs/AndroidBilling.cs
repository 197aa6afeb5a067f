// Stand-in for the Android in-app billing plug-in (AndroidInAppPurchaseManager and its event,
// result and template classes, Singletone, AndroidMessage). There is no store here: setup
// succeeds, product details cannot be retrieved, and every purchase and consume answers unpaid.
// Answers come as events, like the plug-in's, one frame later (UnityEngine.Host.OnFrame).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>One shared instance of T, made on first use.</summary>
public class Singletone<T> where T : class, new()
{
	static T _instance;

	public static T instance {
		get {
			if (_instance == null) _instance = new T ();
			return _instance;
		}
	}
}

public delegate void DataEventHandlerFunction (CEvent e);

public class CEvent
{
	public readonly string name;
	public readonly object data;

	public CEvent (string name, object data)
	{
		this.name = name;
		this.data = data;
	}
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleProductTemplate
{
	public string SKU;
	public string title;
	public string price;
	public string description;
}

public class BillingResult
{
	/// <summary>Google Play's "OK" response code.</summary>
	public const int RESPONSE_OK = 0;
	/// <summary>Google Play's "billing unavailable" response code.</summary>
	public const int RESPONSE_BILLING_UNAVAILABLE = 3;

	public readonly int response;
	public readonly string message;
	public readonly GooglePurchaseTemplate purchase;

	public BillingResult (int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public bool isSuccess { get { return response == RESPONSE_OK; } }
}

public class AndroidInventory
{
	/// <summary>Product details from the store: stays empty, as there is no store.</summary>
	public readonly List<GoogleProductTemplate> products = new List<GoogleProductTemplate> ();

	public GoogleProductTemplate GetProductDetails (string SKU)
	{
		return products.Find (p => p.SKU == SKU);
	}
}

public class AndroidInAppPurchaseManager
{
	public const string BILLING_SETUP_FINISHED = "on_billing_setup_finished";
	public const string RETRIEVE_PRODUCT_FINISHED = "on_retrieve_produc_finished";
	public const string PRODUCT_PURCHASED = "on_product_purchased";
	public const string PRODUCT_CONSUMED = "on_product_consumed";

	/// <summary>
	/// TEST-ONLY switch, false by default and set by nothing but a test's own call. When true,
	/// purchase answers success with the purchase's SKU and consume succeeds; when false, every
	/// purchase and consume answers unpaid.
	/// </summary>
	public static bool testAnswersPaid;

	readonly AndroidInventory _inventory = new AndroidInventory ();
	readonly Dictionary<string, List<DataEventHandlerFunction>> listeners = new Dictionary<string, List<DataEventHandlerFunction>> ();
	readonly List<CEvent> pending = new List<CEvent> ();

	public AndroidInAppPurchaseManager ()
	{
		Host.OnFrame += DeliverPending;
	}

	public AndroidInventory inventory { get { return _inventory; } }

	/// <summary>Does nothing: with no store, there are no product details to ask for.</summary>
	public void addProduct (string SKU)
	{
	}

	/// <summary>Registers the handler for that event name (once: adding it again does nothing).</summary>
	public void addEventListener (string eventName, DataEventHandlerFunction handler)
	{
		List<DataEventHandlerFunction> list;
		if (!listeners.TryGetValue (eventName, out list)) {
			list = new List<DataEventHandlerFunction> ();
			listeners[eventName] = list;
		}
		if (!list.Contains (handler)) list.Add (handler);
	}

	public void removeEventListener (string eventName, DataEventHandlerFunction handler)
	{
		List<DataEventHandlerFunction> list;
		if (listeners.TryGetValue (eventName, out list)) list.Remove (handler);
	}

	/// <summary>Setup succeeds: BILLING_SETUP_FINISHED with a successful result.</summary>
	public void loadStore (string base64EncodedPublicKey)
	{
		Answer (BILLING_SETUP_FINISHED, new BillingResult (BillingResult.RESPONSE_OK, "Billing set up (stand-in: no store)"));
	}

	/// <summary>Fails: RETRIEVE_PRODUCT_FINISHED with a failed result; the inventory stays empty.</summary>
	public void retrieveProducDetails ()
	{
		Answer (RETRIEVE_PRODUCT_FINISHED, new BillingResult (BillingResult.RESPONSE_BILLING_UNAVAILABLE,
			"No store here: product details cannot be retrieved"));
	}

	/// <summary>PRODUCT_PURCHASED: unpaid (failed, response 3), or paid when testAnswersPaid is set.</summary>
	public void purchase (string SKU)
	{
		if (testAnswersPaid)
			Answer (PRODUCT_PURCHASED, new BillingResult (BillingResult.RESPONSE_OK, "Purchased " + SKU + " (test)",
				new GooglePurchaseTemplate { SKU = SKU }));
		else
			Answer (PRODUCT_PURCHASED, new BillingResult (BillingResult.RESPONSE_BILLING_UNAVAILABLE,
				"No store here: " + SKU + " was not paid for"));
	}

	/// <summary>PRODUCT_CONSUMED: failed (response 3), or done when testAnswersPaid is set.</summary>
	public void consume (string SKU)
	{
		if (testAnswersPaid)
			Answer (PRODUCT_CONSUMED, new BillingResult (BillingResult.RESPONSE_OK, "Consumed " + SKU + " (test)",
				new GooglePurchaseTemplate { SKU = SKU }));
		else
			Answer (PRODUCT_CONSUMED, new BillingResult (BillingResult.RESPONSE_BILLING_UNAVAILABLE,
				"No store here: " + SKU + " was not paid for, nothing to use"));
	}

	void Answer (string eventName, BillingResult result)
	{
		pending.Add (new CEvent (eventName, result));
	}

	void DeliverPending (float deltaTime)
	{
		if (pending.Count == 0) return;
		CEvent[] due = pending.ToArray ();
		pending.Clear ();
		foreach (var e in due) {
			List<DataEventHandlerFunction> list;
			if (!listeners.TryGetValue (e.name, out list)) continue;
			foreach (var handler in list.ToArray ())
				if (list.Contains (handler)) handler (e);
		}
	}
}

public class AndroidMessage
{
	/// <summary>Shows the message as a log line.</summary>
	public static AndroidMessage Create (string title, string message)
	{
		Debug.Log ("message: " + title + ": " + message);
		return new AndroidMessage ();
	}
}
