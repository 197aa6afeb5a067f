using System.Text;
using UnityEngine;
using static Battle;

/// <summary>A started board of the battle scene (Battle's gm and wc) whose colours are set by the test.</summary>
static class BoardKit
{
	/// <summary>The battle scene's board at w x h and that many colours, started and painted with Paint; swaps allowed.</summary>
	public static void Start (int w = 6, int h = 6, int colours = 6)
	{
		Scene.New ();
		Random.InitState (5);
		JMFItem.selected = null;
		gm = BattleScene.Build ("MaxMovesGame");
		wc = JMFUtils.wc;
		gm.boardWidth = w;
		gm.boardHeight = h;
		gm.NumOfActiveType = colours;
		Host.Step ();
		wc.allowedMoves = 50;
		wc.isItemUsable = true;
		Paint ();
	}

	/// <summary>Colour (x + 2y) % 5: no two alike in a row or column, nor after a one-cell swap.</summary>
	public static void Paint ()
	{
		for (int x = 0; x < gm.boardWidth; x++)
			for (int y = 0; y < gm.boardHeight; y++)
				Set (x, y, (x + 2 * y) % 5);
	}

	public static void Set (int x, int y, int c) { gm.board[x, y].reset (Def<NormalPiece> (), c); }

	/// <summary>Gives the cells (x, y pairs) colour 5, which Paint never uses.</summary>
	public static void Mark (params int[] xy)
	{
		for (int i = 0; i < xy.Length; i += 2) Set (xy[i], xy[i + 1], 5);
	}

	public static Board At (int x, int y) { return gm.board[x, y]; }

	/// <summary>The board top row first: 'o' a piece, '.' no piece.</summary>
	public static string Holes (System.Func<int, int, bool> empty = null)
	{
		var sb = new StringBuilder ();
		for (int y = gm.boardHeight - 1; y >= 0; y--) {
			for (int x = 0; x < gm.boardWidth; x++)
				sb.Append ((empty != null ? empty (x, y) : !At (x, y).isFilled) ? '.' : 'o');
			sb.Append ('\n');
		}
		return sb.ToString ();
	}

	public static bool Full () { return Count (b => b.replacementNeeded ()) == 0; }
}
