using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>A fresh, empty scene for each test, with the camera the toasts anchor to.</summary>
static class Scene
{
	/// <summary>The run's prefs go to a temp file of their own, removed when the run ends.</summary>
	[ModuleInitializer]
	internal static void UseOwnPrefsFile ()
	{
		string file = Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid () + ".json");
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", file);
		AppDomain.CurrentDomain.ProcessExit += (s, e) => File.Delete (file);
	}

	public static void New ()
	{
		Host.Reset ();
		Host.heldKeys.Clear ();
		Host.platform = RuntimePlatform.Android;
		new GameObject ("tk2dCamera").AddComponent<Camera> ();
	}

	public static T Add<T> (string name) where T : Component
	{
		return new GameObject (name).AddComponent<T> ();
	}

	public static void Click (string name)
	{
		GameObject.Find (name).GetComponent<tk2dUIItem> ().SimulateClick ();
	}

	public static string Text (GameObject go)
	{
		return go.GetComponentInChildren<tk2dTextMesh> ().text;
	}

	/// <summary>What the code logs while it runs.</summary>
	public static string Log (Action run)
	{
		var old = Console.Out;
		var w = new StringWriter ();
		Console.SetOut (w);
		try { run (); } finally { Console.SetOut (old); }
		return w.ToString ();
	}
}
