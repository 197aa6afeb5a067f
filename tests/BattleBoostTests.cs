/*
 * Exercises the boosts a character takes into a battle. Each test picks the character's boosts and
 * perks with Battle.Use, loads a battle kind with Load and starts it with Begin, then clicks the
 * "Item" slots and taps cells. Dispose calls Restore, so no boosts, perks or quantities carry over
 * into the next test. Most tests check two things: what the boost did to the board or score, and
 * the quantity left afterwards.
 */
using System;
using UnityEngine;
using Xunit;
using static Battle;

public class BattleBoostTests : IDisposable
{
	public void Dispose () { Restore (); }

	/// <summary>
	/// Matches on the exact runtime type, so ArrowHItem never picks up ArrowHItemPlus. This lets
	/// the Theory below work from a Type value. It returns null when no item matches.
	/// </summary>
	static Items Item (Type t) { return Player1.itemList.Find (i => i.GetType () == t); }

	/// <summary>
	/// Slots are named "Item1", "Item2" and so on, in the order the boosts were passed to Use.
	/// </summary>
	static string Slot (int n) { return GameObject.Find ("Item" + n).GetComponentInChildren<tk2dTextMesh> ().text; }

	/// <summary>
	/// Counts empty cells, which shows whether a tap cleared anything.
	/// </summary>
	static int Cleared () { return Count (b => !b.isFilled); }

	[Fact]
	public void SlotsShowTheBoostsAndEachIsUsedOnceOnlyDuringTheBattle ()
	{
		// Each boost is given two units, yet the end checks expect one of each left: a slot serves
		// once per battle even with stock remaining.
		Use (0, null, new Items[] { I<TimeItem> (), I<ArrowHItem> () }, 2);
		Load ("MaxMovesGame");
		Assert.Equal ("item-Time", GameObject.Find ("Item1").GetComponentInChildren<tk2dSprite> ().spriteName);
		Assert.Equal ("2", Slot (2));
		Assert.False (GameObject.Find ("Item3"));
		// This click comes before Begin, so nothing must be selected yet.
		Scene.Click ("Item2");
		Assert.Null (JMFItem.selected);
		Begin ();
		Scene.Click ("Item1");
		Assert.Equal ("Use Time Intel?", Scene.Text (Utils.confirmDialogBox));
		Scene.Click ("Yes");
		// The boost's effect lands after the dialog closes, so the host runs briefly first.
		Host.Run (0.3f);
		Assert.Equal (30, wc.allowedMoves);
		Assert.Equal ("USED", Slot (1));
		Assert.Equal (1, I<TimeItem> ().quantity);
		Scene.Click ("Item2");
		Assert.Equal ("SELECTED", Slot (2));
		Tap (2, 6);
		// Eight empty cells in row 6 means the whole row of the 8-wide board was cleared.
		Assert.Equal (8, Count (b => !b.isFilled && b.arrayRef[1] == 6));
		Assert.Equal ("USED", Slot (2));
		Assert.Null (JMFItem.selected);
		// Once settled, clicking either used slot must open no dialog and select nothing.
		Settle ();
		Scene.Click ("Item1");
		Scene.Click ("Item2");
		Assert.False (Utils.confirmDialogBox);
		Assert.Null (JMFItem.selected);
		Assert.Equal (1, I<ArrowHItem> ().quantity);
	}

	[Theory]
	[InlineData (typeof (CollectOneItem), "cell")]
	[InlineData (typeof (ArrowHItem), "row")]
	[InlineData (typeof (ArrowVItem), "column")]
	[InlineData (typeof (XBombItem), "square")]
	[InlineData (typeof (RainbowItem), "colour")]
	[InlineData (typeof (ArrowHItemPlus), nameof (HorizontalPiece))]
	[InlineData (typeof (ArrowVItemPlus), nameof (VerticalPiece))]
	[InlineData (typeof (XBombItemPlus), nameof (BombPiece))]
	[InlineData (typeof (RainbowItemPlus), nameof (SpecialFive))]
	public void TargetedBoostDoesWhatItsTextSaysOnTheTappedCell (Type type, string what)
	{
		Use (0, null, new[] { Item (type) }, 2);
		Load ("MaxMovesGame");
		Begin ();
		int c = gm.board[3, 3].piece.slotNum;
		var colours = new int[8, 8];
		foreach (Board b in gm.board) colours[b.arrayRef[0], b.arrayRef[1]] = b.piece.slotNum;
		// Maps each case to the cells expected empty after tapping (3, 3). For example, "square"
		// covers x and y from 2 to 4, which is nine cells. The Plus boosts fall to the default
		// case, so they are expected to clear nothing.
		Func<int, int, bool> gone = what switch {
			"cell" => (x, y) => x == 3 && y == 3,
			"row" => (x, y) => y == 3,
			"column" => (x, y) => x == 3,
			"square" => (x, y) => Math.Abs (x - 3) < 2 && Math.Abs (y - 3) < 2,
			"colour" => (x, y) => colours[x, y] == c,
			_ => (x, y) => false,
		};
		Scene.Click ("Item1");
		Tap (3, 3);
		foreach (Board b in gm.board) Assert.Equal (gone (b.arrayRef[0], b.arrayRef[1]), !b.isFilled);
		// A lowercase case cleared pieces and so must score. A type-named case must instead leave
		// that power on (3, 3), keeping the tapped colour c, except SpecialFive, which is expected
		// at slot 0.
		if (char.IsLower (what[0])) Assert.True (gm.score > 0);
		else {
			Assert.Equal (what, gm.board[3, 3].piece.pd.GetType ().Name);
			Assert.Equal (what == nameof (SpecialFive) ? 0 : c, gm.board[3, 3].piece.slotNum);
		}
		Assert.Equal (1, Item (type).quantity);
	}

	[Fact]
	public void TargetedBoostRefusesACellItCannotTakeAndTheBoardOnceTheBattleHasEnded ()
	{
		Use (0, null, new[] { I<XBombItem> () });
		Load ("MaxMovesGame");
		Begin ();
		// Turning (5, 5) into a power makes it a cell the bomb should refuse.
		gm.board[5, 5].convertToSpecial (Def<VerticalPiece> ());
		Scene.Click ("Item1");
		Tap (5, 5);
		Assert.Equal (0, Cleared ());
		// With one move left, Move ends the battle, and a tap after the end must also clear
		// nothing.
		wc.allowedMoves = 1;
		Move ();
		Assert.True (gm.isGameOver);
		Tap (2, 2);
		Assert.Equal (0, Cleared ());
		Assert.Equal (1, I<XBombItem> ().quantity);
	}

	[Fact]
	public void MerchandiserLetsABoostBeUsedAgainUntilItRunsOut ()
	{
		// With UnlimitedItems, the slot can be used again, and its text shows the count left: 1,
		// then 0.
		Use (0, new Perks[] { P<UnlimitedItems> () }, new[] { I<CollectOneItem> () }, 2);
		Load ("MaxMovesGame");
		Begin ();
		for (int n = 1; n >= 0; n--) {
			Scene.Click ("Item1");
			Tap (4, 4);
			Assert.Equal (n.ToString (), Slot (1));
			Settle ();
		}
		Scene.Click ("Item1");
		Assert.Contains ("Out of Sneaky Hands...", Toasts ());
		Assert.Null (JMFItem.selected);
		Assert.Equal (Color.grey, GameObject.Find ("Item1").GetComponentInChildren<tk2dSprite> ().color);
	}

	[Fact]
	public void TimeIntelAddsTimeToATimedBattle ()
	{
		Use (0, null, new[] { I<TimeItem> () });
		Load ("TimedGame");
		Begin ();
		Scene.Click ("Item1");
		Scene.Click ("Yes");
		Host.Run (0.3f);
		// A range is used because the clock keeps running during Host.Run.
		Assert.InRange (wc.TimeGiven, 134, 135);
		Assert.Equal (20, wc.allowedMoves);
	}

	[Fact]
	public void LevelSkipOpensTheNextLevelAndLeavesOnlyWhileItIsLocked ()
	{
		Use (0, null, new[] { I<LevelSkipItem> () });
		Load ("MaxMovesGame");
		Begin ();
		Scene.Click ("Item1");
		Scene.Click ("Yes");
		Host.Run (0.3f);
		// Load gives levelToUnlock a fresh unique name each time, so progress 1 there can only
		// come from this skip.
		Assert.Equal (1, LevelManager.getStarProgress (LevelManager.levelToUnlock[0]));
		Assert.Equal ("Level Skipped...", Scene.Text (GameObject.Find ("Accept Dialog(Clone)")));
		Assert.Equal (0, I<LevelSkipItem> ().quantity);
		I<LevelSkipItem> ().quantity = 1;
		// The quantity is refilled and the override is set so the boost can be tried again; the
		// next level is now open, so the attempt fails.
		gm.itemUseOverride = true;
		Scene.Click ("Item1");
		Assert.Contains ("Failed : Next Level already unlocked...", Toasts ());
		Scene.Click ("Ok");
		Host.Run (0.8f);
		Assert.Equal ("Chapter 1", Application.loadedLevelName);
	}

	[Fact]
	public void PoisonDustKillsEveryMinionAndIsRefusedWithoutOne ()
	{
		Use (0, null, new[] { I<KillNinjaItem> () });
		Load ("MaxMovesGame");
		Begin ();
		Scene.Click ("Item1");
		// This battle has no minions, so the click opens no confirm dialog.
		Assert.False (Utils.confirmDialogBox);
		Load ("bossFightWithMaxMoves");
		Begin ();
		Scene.Click ("Item1");
		Scene.Click ("Yes");
		Host.Run (0.3f);
		Assert.Equal (2000, gm.score);
		Assert.Equal (0, I<KillNinjaItem> ().quantity);
		Host.Run (2f);
		Assert.Equal (0, Panels<MinionPanel> ());
		Assert.Equal ("USED", Slot (1));
	}

	[Fact]
	public void ReRollGivesTheBoardNewElements ()
	{
		Use (0, null, new[] { I<ResetBoardItem> () });
		Load ("MaxMovesGame");
		Begin ();
		// Placing a bomb first shows that powers do not survive the re-roll.
		gm.board[0, 0].convertToSpecial (Def<BombPiece> ());
		var before = new GamePiece[8, 8];
		foreach (Board b in gm.board) before[b.arrayRef[0], b.arrayRef[1]] = b.piece;
		Scene.Click ("Item1");
		Scene.Click ("Yes");
		Host.Run (0.3f);
		// Every cell must hold a different piece object from the snapshot taken before.
		foreach (Board b in gm.board) Assert.NotSame (before[b.arrayRef[0], b.arrayRef[1]], b.piece);
		Assert.Equal (0, Of<BombPiece> ());
		Assert.Contains ("Re-Rolled~!", Toasts ());
		Assert.Equal (0, I<ResetBoardItem> ().quantity);
	}
}
