using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A battle scene loaded as the start program loads it, for the character's perks and boosts set
/// by the test; Restore puts the character back as it was.
/// </summary>
static class Battle
{
	public static GameManager gm;
	public static WinningConditions wc;
	static int chrSlot = -1;
	static List<Perks> perks;
	static List<Items> items;

	/// <summary>Character slot, its perks and its boosts (each with that quantity) for the next Load.</summary>
	public static void Use (int slot, Perks[] withPerks = null, Items[] withItems = null, int quantity = 1)
	{
		if (chrSlot < 0) chrSlot = Player1.chrList.IndexOf (Player1.chr);
		Player1.setChar (slot);
		var c = Player1.chr;
		perks = perks ?? c.perksAssigned.ToList ();
		items = items ?? c.itemsAssigned.ToList ();
		c.perksAssigned.Clear ();
		c.perksAssigned.AddRange (withPerks ?? new Perks[0]);
		c.itemsAssigned.Clear ();
		c.itemsAssigned.AddRange (withItems ?? new Items[0]);
		foreach (var i in c.itemsAssigned) i.quantity = quantity;
		c.resetStats ();
	}

	public static void Restore ()
	{
		if (chrSlot < 0) return;
		var c = Player1.chr;
		foreach (var i in c.itemsAssigned) i.quantity = 0;
		c.resetStats ();
		c.perksAssigned.Clear ();
		c.perksAssigned.AddRange (perks);
		c.itemsAssigned.Clear ();
		c.itemsAssigned.AddRange (items);
		Player1.setChar (chrSlot);
		chrSlot = -1;
		perks = null;
		items = null;
		JMFItem.selected = null;
	}

	public static T P<T> () where T : Perks { return Player1.perkList.OfType<T> ().First (); }

	public static T I<T> () where T : Items { return Player1.itemList.OfType<T> ().First (); }

	/// <summary>Loads "Battle - kind" as the program does (its Starts run); Use first when the test needs perks or boosts.</summary>
	public static GameManager Load (string kind, int seed = 1)
	{
		if (chrSlot < 0) Use (0);
		Scene.New ();
		UnityEngine.Random.InitState (seed);
		JMFItem.selected = null;
		LevelManager.currentChapter = "Chapter 1";
		LevelManager.currentLevel = "Battle - " + kind;
		LevelManager.levelToUnlock = new[] { "Battle 2 " + Guid.NewGuid () };
		Host.onLoadLevel = name => { if (name == LevelManager.currentLevel) BattleScene.Build (kind); };
		Application.LoadLevel (LevelManager.currentLevel);
		Host.Step ();
		gm = JMFUtils.gm;
		wc = JMFUtils.wc;
		return gm;
	}

	/// <summary>Clicks Start and runs the intro: the battle begins.</summary>
	public static void Begin ()
	{
		Scene.Click ("Start");
		Host.Run (2f);
	}

	public static void Settle ()
	{
		for (int i = 0; i < 5000 && !gm.isSettled; i++) Host.Step ();
	}

	/// <summary>Makes the first swipe that is a move, without waiting for the board.</summary>
	public static void Swipe ()
	{
		for (int x = 0; x < gm.boardWidth; x++)
			for (int y = 0; y < gm.boardHeight; y++)
				foreach (var (dx, dy) in new[] { (1, 0), (0, 1) })
					if (gm.inBoard (x + dx, y + dy) && gm.swapRequest (x, y, dx, dy)) return;
		throw new InvalidOperationException ("no move");
	}

	/// <summary>Lets the board settle, makes the first swipe that is a move, then lets it settle again.</summary>
	public static void Move ()
	{
		Settle ();
		Swipe ();
		Settle ();
	}

	public static void Tap (int x, int y) { gm.board[x, y].piece.thisPiece.GetComponent<PieceTracker> ().tap (); }

	public static int Count (Func<Board, bool> what) { return gm.board.Cast<Board> ().Count (what); }

	public static int Of<T> () { return Count (b => b.isFilled && b.piece.pd is T); }

	public static int Panels<T> () { return Count (b => b.panel.pnd is T); }

	public static T Def<T> () where T : Component { return gm.pieceManager.GetComponent<T> () ?? gm.panelManager.GetComponent<T> (); }

	/// <summary>Every toast line on screen.</summary>
	public static string Toasts ()
	{
		return string.Join ("\n", UnityEngine.Object.FindObjectsOfType<ToastScript> ().Select (t => t.GetComponent<tk2dTextMesh> ().text));
	}

	public static string Text (string name) { return GameObject.Find (name).GetComponent<tk2dTextMesh> ().text; }
}
