/*
 * Creates toasts and dialogs from prefabs in Resources/toast and keeps callbacks and open dialogs
 * in static fields. ConfirmBoxManager reads executeAfterConfirm and executeAfterCancel when a
 * button closes a dialog, so each show method sets them before instantiating. A new confirm or ok
 * dialog destroys the one already tracked, but accept dialogs are not replaced.
 */
using UnityEngine;

public static class Utils
{
	
	/// <summary>
	/// The prefabs are loaded once, when the class is first used.
	/// </summary>
	static GameObject toastbox = Resources.Load ("toast/AnchoredToast") as GameObject;
	static GameObject confirmDialogPrefab = Resources.Load ("toast/Confirm Dialog") as GameObject;
	static GameObject okDialogPrefab = Resources.Load ("toast/Ok Dialog") as GameObject;
	static GameObject acceptDialogPrefab = Resources.Load ("toast/Accept Dialog") as GameObject;
	public static dialogDelegate executeAfterConfirm;
	public static dialogDelegate executeAfterCancel;
	public static GameObject confirmDialogBox;
	static GameObject okDialogBox;
	static GameObject acceptDialogBox;
	
	public static void toast (string msg)
	{
		var ts = GameObject.Instantiate (toastbox) as GameObject;
		ts.GetComponentInChildren<ToastScript> ().toastThis (msg);
	}
	
	public static void toast (string msg, float timeGiven)
	{
		var ts = GameObject.Instantiate (toastbox) as GameObject;
		ts.GetComponent<DestroyAfterX> ().timer = timeGiven;
		ts.GetComponentInChildren<ToastScript> ().toastThis (msg);
	}
	
	public static void toastAdd (string msg)
	{
		// An existing toast is found by its clone name; if there is none, a new toast is shown
		// instead of appending.
		var g = GameObject.Find ("AnchoredToast(Clone)");
		if (g == null) {
			toast (msg);
			return;
		}
		g.GetComponentInChildren<ToastScript> ().addOnMsg (msg);
	}
	
	public static void toastAdd (string msg, float timeGiven)
	{
		var g = GameObject.Find ("AnchoredToast(Clone)");
		if (g == null) {
			toast (msg, timeGiven);
			return;
		}
		g.GetComponentInChildren<ToastScript> ().addOnMsg (msg);
		// The timer is set after appending, once addOnMsg has restarted DestroyAfterX.
		g.GetComponent<DestroyAfterX> ().timer = timeGiven;
			
	}

	public delegate void dialogDelegate ();
	
	public static void confirmThis (dialogDelegate thisFunction)
	{
		confirmThis (thisFunction, "Confirm?");
	}

	public static void confirmThis (dialogDelegate thisFunction, string msg)
	{
		confirmThis (thisFunction, msg, 0.9f);
	}

	public static void confirmThis (dialogDelegate thisFunction, string msg, dialogDelegate cancelFunction)
	{
		// Set before the call below, which overwrites only the confirm callback.
		executeAfterCancel = cancelFunction;
		confirmThis (thisFunction, msg, 0.9f);
	}


	public static void confirmThis (dialogDelegate thisFunction, string msg, float textSize)
	{
		executeAfterConfirm = thisFunction;
		if (confirmDialogBox) {
			GameObject.Destroy (confirmDialogBox);
		}
		confirmDialogBox = GameObject.Instantiate (confirmDialogPrefab) as GameObject;
		confirmDialogBox.GetComponent<ConfirmBoxManager> ().toastThis (msg, textSize);
	} 

	public static void displayThis (string msg)
	{
		displayThis (msg, 0.9f);
	}
	
	public static void displayThis (string msg, float textSize)
	{
		// Cleared so the ok button runs no earlier confirm callback.
		executeAfterConfirm = null;
		if (okDialogBox) {
			GameObject.Destroy (okDialogBox);
		}
		okDialogBox = GameObject.Instantiate (okDialogPrefab) as GameObject;
		okDialogBox.GetComponent<ConfirmBoxManager> ().toastThis (msg, textSize);
	}

	public static void displayThis (dialogDelegate thisFunction, string msg)
	{
		displayThis (thisFunction, msg, 0.9f);
	}

	public static void displayThis (dialogDelegate thisFunction, string msg, float textSize)
	{
		executeAfterConfirm = thisFunction;
		acceptDialogBox = GameObject.Instantiate (acceptDialogPrefab) as GameObject;
		acceptDialogBox.GetComponent<ConfirmBoxManager> ().toastThis (msg, textSize);
	}
}
