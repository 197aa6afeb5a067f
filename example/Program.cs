using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part for one battle: loads the battle scene, runs the frame loop and passes on
/// the player's touches, read as commands from standard input. After each command it prints the
/// texts on screen that appeared or changed.
/// </summary>
public static class Program
{
	static string kind = "MaxMovesGame", battle;
	static bool ended;
	static readonly Dictionary<tk2dTextMesh, string> shown = new Dictionary<tk2dTextMesh, string> ();

	public static int Main (string[] args)
	{
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--seed") UnityEngine.Random.InitState (int.Parse (args[++i]));
			else kind = args[i];
		}
		battle = "Battle - " + kind;
		LevelManager.currentChapter = "Chapter 1";
		LevelManager.currentLevel = battle;
		LevelManager.levelToUnlock = new[] { "Battle 2" };
		Host.onLoadLevel = name => {
			if (name == battle) {
				shown.Clear ();
				BattleScene.Build (kind);
			} else {
				Console.WriteLine ("scene " + name);
				ended = true;
			}
		};
		Host.onQuit = () => ended = true;
		Application.LoadLevel (battle);
		settle ();
		Console.WriteLine ("board: one cell is colour, power, panel; row " + (JMFUtils.gm.boardHeight - 1) + " first");
		string line;
		while (!ended && (line = Console.ReadLine ()) != null) {
			var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			switch (w[0]) {
			case "board":
				printBoard ();
				continue;
			case "swipe":
				var dir = new Dictionary<string, (int, int)> { { "up", (0, 1) }, { "down", (0, -1) }, { "left", (-1, 0) }, { "right", (1, 0) } }[w[3]];
				var piece = tracker (w);
				if (piece == null || !piece.swipe (dir.Item1, dir.Item2)) Console.WriteLine ("no move");
				break;
			case "tap":
				tracker (w)?.tap ();
				break;
			case "click":
				click (string.Join (" ", w.Skip (1)));
				break;
			case "key":
				var key = Enum.Parse<KeyCode> (w[1]);
				Host.heldKeys.Add (key);
				Host.Step ();
				Host.heldKeys.Remove (key);
				break;
			case "wait":
				Host.Run (float.Parse (w[1], CultureInfo.InvariantCulture));
				break;
			case "quit":
				ended = true;
				continue;
			default:
				Console.WriteLine ("commands: board, swipe X Y up|down|left|right, tap X Y, click NAME, key Escape, wait S, quit");
				continue;
			}
			settle ();
		}
		PlayerPrefs.Save ();
		return 0;
	}

	/// <summary>
	/// Runs game time until the board settles and the dialogs and toasts are up, then prints each
	/// text that appeared or changed meanwhile (its latest value), in the order they changed.
	/// </summary>
	static void settle ()
	{
		var changed = new List<tk2dTextMesh> ();
		var latest = new Dictionary<tk2dTextMesh, string> ();
		Action<float> look = dt => {
			foreach (var mesh in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh> ()) {
				if (mesh.text == "" || shown.TryGetValue (mesh, out var old) && old == mesh.text) continue;
				if (!changed.Contains (mesh)) changed.Add (mesh);
				latest[mesh] = (mesh.transform.parent == null ? "" : mesh.transform.parent.name + "/") + mesh.name + ": " + mesh.text.Replace ("\n", " | ");
				shown[mesh] = mesh.text;
			}
		};
		Host.OnFrame += look;
		Host.Run (0.3f);
		// An enemy's death (2 s, a boss's 5 s) starts a new refill later: wait until the board stays settled.
		do {
			for (int i = 0; i < 5000 && !ended && JMFUtils.gm && !JMFUtils.gm.isSettled; i++) Host.Step ();
			Host.Run (2f);
		} while (!ended && JMFUtils.gm && !JMFUtils.gm.isSettled);
		Host.OnFrame -= look;
		foreach (var mesh in changed) Console.WriteLine (latest[mesh]);
	}

	static PieceTracker tracker (string[] w)
	{
		int x = int.Parse (w[1]), y = int.Parse (w[2]);
		// A minion's face on the cell takes taps but not swipes: the piece's own tracker first.
		return UnityEngine.Object.FindObjectsOfType<PieceTracker> ().Where (t => t.boardPosition != null && t.boardPosition[0] == x && t.boardPosition[1] == y)
			.OrderBy (t => !t.canBeDragged).FirstOrDefault ();
	}

	static void click (string name)
	{
		var item = UnityEngine.Object.FindObjectsOfType<tk2dUIItem> ().FirstOrDefault (i => i.name == name)
			?? UnityEngine.Object.FindObjectsOfType<tk2dUIItem> ().FirstOrDefault (i => i.name.StartsWith (name));
		if (item == null) Console.WriteLine ("nothing to click named " + name);
		else item.SimulateClick ();
	}

	static void printBoard ()
	{
		var gm = JMFUtils.gm;
		for (int y = gm.boardHeight - 1; y >= 0; y--) {
			var row = new List<string> ();
			for (int x = 0; x < gm.boardWidth; x++) {
				var cell = gm.board[x, y];
				var pd = cell.isFilled ? cell.piece.pd : null;
				string colour = pd is NormalPiece || pd is HorizontalPiece || pd is VerticalPiece || pd is BombPiece ? cell.piece.slotNum.ToString () : "-";
				row.Add (colour + mark (pd) + mark (cell.panel.pnd));
			}
			Console.WriteLine (y + "  " + string.Join (" ", row));
		}
		Console.WriteLine ("   " + string.Join (" ", Enumerable.Range (0, gm.boardWidth).Select (x => x + "  ")));
	}

	static readonly (Type, char)[] marks = {
		(typeof (NormalPiece), '.'), (typeof (HorizontalPiece), 'H'), (typeof (VerticalPiece), 'V'), (typeof (BombPiece), 'B'),
		(typeof (SpecialFive), 'Y'), (typeof (SpecialSix), '6'), (typeof (CoinPiece), '$'), (typeof (WandererPiece), 'G'),
		(typeof (CivilianPiece), 'C'), (typeof (BasicPanel), '.'), (typeof (RockPanel), '#'), (typeof (FrostPanel), '*'),
		(typeof (LockedPanel), 'L'), (typeof (TrapPanel), 'T'), (typeof (TreasureGoalPanel), 'g'), (typeof (ShadedPanel), 'R'),
		(typeof (SpawnPanel), 'S'), (typeof (MinionPanel), 'M'), (typeof (BossPanel), 'X'), (typeof (OutpostPanel), 'O') };

	static char mark (object definition)
	{
		if (definition == null) return '-';
		foreach (var (type, c) in marks)
			if (type.IsInstanceOfType (definition)) return c;
		return '?';
	}
}
