/*
 * Helpers shared by the menu tests: they build child objects with components, read and consume
 * toasts, read dialog text, answer dialogs, capture log lines, switch paid status, and build and
 * read list rows. The builders return what they create so a test can wire it into the component
 * under test.
 */
using System;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>Shared pieces of the menu tests: screens, children, toasts, dialogs, list rows.</summary>
static class Menu
{
	/// <summary>
	/// Appends eight hex characters of a new GUID, e.g. "Level 3fa85f64", so each test gets scene
	/// and level names that no saved progress matches.
	/// </summary>
	public static string U (string s) { return s + " " + Guid.NewGuid ().ToString ("N").Substring (0, 8); }

	public static void Open (string screen) { Application.LoadLevel (screen); Scene.New (); }

	public static GameObject Child (GameObject parent, string name)
	{
		var go = new GameObject (name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static T On<T> (GameObject parent, string name) where T : Component { return Child (parent, name).AddComponent<T> (); }

	public static tk2dTextMesh Text (GameObject parent, string name) { return On<tk2dTextMesh> (parent, name); }

	/// <summary>
	/// A later call sees only a newer toast, or gets null if there is none.
	/// </summary>
	public static string Toast ()
	{
		var t = GameObject.Find ("AnchoredToast(Clone)");
		var s = t == null ? null : Scene.Text (t);
		GameObject.Destroy (t);
		return s;
	}

	/// <summary>
	/// Box only reads the text, so an open dialog stays until one of its buttons is clicked.
	/// </summary>
	public static string Box (string kind = "Confirm Dialog")
	{
		var b = GameObject.Find (kind + "(Clone)");
		return b == null ? null : Scene.Text (b);
	}

	/// <summary>
	/// The 0.3-second run lets the dialog close and its action run before the caller checks any
	/// state.
	/// </summary>
	public static void Answer (string button) { Scene.Click (button); Host.Run (0.3f); }

	/// <summary>
	/// Each log line is trimmed so that checks can match whole lines.
	/// </summary>
	public static string[] Lines (Action run) { return Scene.Log (run).Split ('\n').Select (l => l.Trim ()).ToArray (); }

	/// <summary>No game path unpays a player, so that resets the private flag.</summary>
	public static void Paid (bool paid)
	{
		// SetValue is given a boxed ObscuredInt of 0 to match the field's type.
		if (paid) Player1.disableAds ();
		else typeof (Player1).GetField ("isPaidUser", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, (ObscuredInt)0);
	}

	public static tk2dUILayout RowPrefab (string button, Type script)
	{
		var p = Host.NewPrefab ("Row");
		foreach (var n in new[] { "Title", "Desc", "Quantity" }) Host.NewPrefab (n, p).AddComponent<tk2dTextMesh> ();
		Host.NewPrefab ("Portrait", p).AddComponent<tk2dSprite> ();
		// The named button and an info button each get a clickable item, the script and a "Label"
		// text, which Label and Press look up by child name.
		foreach (var (n, s) in new[] { (button, script), ("InfoButton", typeof (ItemInfoButton)) }) {
			var b = Host.NewPrefab (n, p);
			b.AddComponent<tk2dUIItem> ();
			b.AddComponent (s);
			Host.NewPrefab ("Label", b).AddComponent<tk2dTextMesh> ();
		}
		return p.AddComponent<tk2dUILayout> ();
	}

	/// <summary>The layouts parented under the list's container, in child order.</summary>
	public static tk2dUILayout[] Rows (tk2dUIScrollableArea a)
	{
		var c = a.ContentLayoutContainer.transform;
		// Only direct children of the container count, so layouts nested inside a row are left
		// out; inactive rows are included because of the true argument.
		return c.GetComponentsInChildren<tk2dUILayout> (true).Where (l => l.transform.parent == c).ToArray ();
	}

	public static string Label (tk2dUILayout row, string child) { return row.transform.Find (child).GetComponentInChildren<tk2dTextMesh> ().text; }

	public static void Press (tk2dUILayout row, string child) { row.transform.Find (child).GetComponent<tk2dUIItem> ().SimulateClick (); }
}
