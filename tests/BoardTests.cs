/*
 * Tests the board's own rules on a small board from BoardKit, coloured (x + 2y) % 5 so nothing
 * matches until cells are marked with colour 5. The covered rules are matching and refill, refused
 * swaps, the powers and how they chain, gravity, reshuffles, relay calls, panels and special
 * pieces. The constructor takes off the character's assigned and hidden perks, and Dispose puts
 * both lists back.
 */
using System;
using UnityEngine;
using Xunit;
using static Battle;
using static BoardKit;

/// <summary>The board's jobs, with the character's skills taken off for each test and put back after.</summary>
public class BoardTests : IDisposable
{
	readonly Character chr = Player1.chr;
	readonly Perks[] assigned, hidden;

	public BoardTests ()
	{
		assigned = chr.perksAssigned.ToArray ();
		hidden = chr.hiddenPerks.ToArray ();
		chr.perksAssigned.Clear ();
		chr.hiddenPerks.Clear ();
	}

	public void Dispose ()
	{
		chr.perksAssigned.Clear ();
		chr.perksAssigned.AddRange (assigned);
		chr.hiddenPerks.Clear ();
		chr.hiddenPerks.AddRange (hidden);
	}

	/// <summary>
	/// A perk that counts relay callbacks and turns every score gain into 7.
	/// </summary>
	class Probe : Perks
	{
		public int moves, combos, ends;
		public override void onPlayerMove () { moves++; }
		public override void onCombo () { combos++; }
		public override void onComboEnd () { ends++; }
		public override int onScoreIssue (int gain) { return 7; }
	}

	/// <summary>
	/// The expected score for that many normal pieces after the relay has adjusted each one.
	/// </summary>
	static int Normal (int pieces) { return pieces * JMFRelay.onScoreIssue (Def<NormalPiece> ().scorePerCube); }

	[Fact]
	public void SwipeThatMatchesClearsScoresRefillsAndCountsTheMove ()
	{
		Start ();
		// Marks (0, 0), (1, 0) and (2, 1); moving (2, 1) down to (2, 0) completes three in a row
		// on row 0.
		Mark (0, 0, 1, 0, 2, 1);
		int moves = wc.allowedMoves;
		Assert.True (At (2, 1).piece.thisPiece.GetComponent<PieceTracker> ().swipe (0, -1));
		Assert.Equal (moves - 1, wc.allowedMoves);
		Host.Run (0.35f);
		// After 0.35 seconds, only the three matched cells on row 0 are empty.
		Assert.Equal (Holes ((x, y) => y == 0 && x < 3), Holes ());
		Assert.Equal (Normal (3), gm.score);
		Settle ();
		Assert.True (Full () && !gm.hasMatches ());
		Assert.Equal (0, gm.currentCombo);
	}

	[Fact]
	public void SwapWithoutMatchIsSwappedBackAndNotCounted ()
	{
		Start ();
		GamePiece a = At (0, 0).piece, b = At (1, 0).piece;
		Assert.False (gm.swapRequest (0, 0, 1, 0));
		Assert.Same (a, At (0, 0).piece);
		Assert.Same (b, At (1, 0).piece);
		Assert.Equal (50, wc.allowedMoves);
		Assert.True (gm.isSettled);
	}

	// 0: not started or no moves left, 1: game over, 2: settling, 3: settling with moveOnlyAfterSettle off,
	// 4: onto a locked piece (a frozen one is refused the same way)
	[Theory]
	[InlineData (0, false)]
	[InlineData (1, false)]
	[InlineData (2, false)]
	[InlineData (3, true)]
	[InlineData (4, false)]
	public void SwapIsRefusedWithTheBadMoveSound (int why, bool counts)
	{
		Start ();
		Mark (0, 0, 1, 0, 2, 1);
		var sound = gm.gameObject.AddComponent<AudioSource> ();
		gm.audioScript.badMoveSoundFx.source = sound;
		bool fx = Player1.getFXValue ();
		Player1.setFXValue (true);
		try {
			// Each case switches on one reason for refusal; case 3 lets a swap in while the board
			// settles.
			wc.isItemUsable = why != 0;
			gm.isGameOver = why == 1;
			gm.moveOnlyAfterSettle = why != 3;
			if (why == 2 || why == 3) gm.notifyBoardHasChanged ();
			if (why == 4) At (2, 0).panel.setType (Def<LockedPanel> (), 0);
			Assert.Equal (counts, gm.swapRequest (2, 1, 0, -1));
			// When counted, (2, 1) holds the piece from (2, 0), whose colour is (2 + 0) % 5 = 2;
			// when refused, it keeps mark 5.
			Assert.Equal (counts ? 2 : 5, At (2, 1).piece.slotNum);
			Assert.Equal (counts ? 49 : 50, wc.allowedMoves);
			Assert.Equal (!counts, sound.isPlaying);
		} finally {
			Player1.setFXValue (fx);
		}
	}

	/// <summary>
	/// Each row gives the cell (x, y) expected to hold the power, a direction, and the marked
	/// cells. For example, in the first row (2, 1) moves down next to (0, 0), (1, 0) and (3, 0), a
	/// run of four.
	/// </summary>
	[Theory]
	[InlineData (typeof (VerticalPiece), 2, 0, 0, 1, 0, 0, 1, 0, 3, 0, 2, 1)]
	[InlineData (typeof (HorizontalPiece), 0, 2, 1, 0, 0, 0, 0, 1, 0, 3, 1, 2)]
	[InlineData (typeof (BombPiece), 1, 1, 0, -1, 0, 1, 2, 1, 1, 2, 1, 3, 1, 0)]
	[InlineData (typeof (SpecialFive), 2, 0, 0, 1, 0, 0, 1, 0, 3, 0, 4, 0, 2, 1)]
	public void RunOf4TAndRunOf5LeaveTheirPowerOnTheMovedPiece (Type power, int x, int y, int dx, int dy, params int[] marks)
	{
		Start ();
		Mark (marks);
		Assert.True (gm.swapRequest (x + dx, y + dy, -dx, -dy));
		Host.Run (0.35f);
		Assert.IsType (power, At (x, y).piece.pd);
		if (power != typeof (SpecialFive)) Assert.Equal (5, At (x, y).piece.slotNum);
		// A marked cell must be empty unless it is the cell the moving piece came from, which now
		// holds an unmarked piece.
		Func<int, int, bool> cleared = (i, j) => {
			for (int k = 0; k < marks.Length; k += 2)
				if (marks[k] == i && marks[k + 1] == j) return i != x + dx || j != y + dy;
			return false;
		};
		Assert.Equal (Holes (cleared), Holes ());
		Assert.True (gm.score > Normal (marks.Length / 2));
	}

	[Theory]
	[InlineData (0, 2, 3)]
	[InlineData (1, 2, 3)]
	[InlineData (2, 0, 0)]
	[InlineData (3, 2, 3)]
	public void EachPowerClearsWhatItShouldWhenFired (int kind, int px, int py)
	{
		Start ();
		// c is the painted colour at the power's cell; for example, (2, 3) gives (2 + 6) % 5 = 3.
		int c = (px + 2 * py) % 5;
		Board b = At (px, py);
		if (kind == 3) {
			Def<SpecialFive> ().doPower5Match (b.arrayRef);
		} else {
			b.convertToSpecialNoDestroy (new PieceDefinition[] { Def<HorizontalPiece> (), Def<VerticalPiece> (), Def<BombPiece> () }[kind], c);
			b.destroyBox ();
		}
		Func<int, int, bool> hit = (x, y) => kind == 0 ? y == py : kind == 1 ? x == px
			: kind == 2 ? Math.Abs (x - px) <= 1 && Math.Abs (y - py) <= 1 : (x + 2 * y) % 5 == c;
		Assert.Equal (Holes (hit), Holes ());
	}

	[Fact]
	public void PowersChain ()
	{
		Start ();
		// The vertical power fired in column 1 reaches the horizontal one at (1, 3). That clears
		// row 3, which sets off the bomb at (4, 3) and its 3x3 block.
		At (1, 3).convertToSpecialNoDestroy (Def<HorizontalPiece> (), 2);
		At (4, 3).convertToSpecialNoDestroy (Def<BombPiece> (), 0);
		At (1, 1).convertToSpecialNoDestroy (Def<VerticalPiece> (), 3);
		At (1, 1).destroyBox ();
		Assert.Equal (Holes ((x, y) => x == 1 || y == 3 || Math.Abs (x - 4) <= 1 && Math.Abs (y - 3) <= 1), Holes ());
	}

	[Fact]
	public void YingYangSwappedWithAColourClearsThatColour ()
	{
		Start ();
		At (2, 2).convertToSpecial (Def<SpecialFive> (), 0);
		Assert.True (gm.swapRequest (2, 2, 1, 0));
		// The partner at (3, 2) has colour (3 + 4) % 5 = 2, so every colour-2 cell must be
		// cleared.
		int c = (3 + 2 * 2) % 5;
		Assert.Equal (Holes ((x, y) => x == 2 && y == 2 || (x + 2 * y) % 5 == c), Holes ());
		Settle ();
		Assert.True (Full ());
	}

	[Theory]
	[InlineData (Gravity.LEFT, -1, 0)]
	public void PiecesFallAlongTheGravity (Gravity g, int gx, int gy)
	{
		Start ();
		gm.currentGravity = g;
		// With LEFT, "behind" is (3, 2), which must slide into the hole, and "ahead" is (1, 2),
		// which must stay.
		GamePiece behind = At (2 - gx, 2 - gy).piece, ahead = At (2 + gx, 2 + gy).piece;
		At (2, 2).removePiece ();
		gm.notifyBoardHasChanged ();
		Host.Run (0.35f);
		Assert.Same (behind, At (2, 2).piece);
		Assert.Same (ahead, At (2 + gx, 2 + gy).piece);
		Assert.True (Full ());
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void NoMoveLeftCallsOnNoMoreMovesThenRerollsUnlessResetIsOff (bool allowReset)
	{
		Start (4, 4, 6);
		gm.allowReset = allowReset;
		for (int x = 0; x < 4; x++)
			for (int y = 0; y < 4; y++)
				Set (x, y, (2 * x + 3 * y) % 6);
		// Two powers with no move available. Only the horizontal one ignores resets, so a
		// reshuffle must replace just the vertical one.
		At (0, 0).convertToSpecialNoDestroy (Def<HorizontalPiece> (), 0);
		At (1, 0).convertToSpecialNoDestroy (Def<VerticalPiece> (), 2);
		Def<HorizontalPiece> ().ignoreReset = true;
		Assert.False (gm.hasPossibleMove ());
		int calls = 0;
		JMFRelay.dlgOnNoMoreMoves = () => calls++;
		try {
			gm.notifyBoardHasChanged ();
			Settle ();
			// A dying minion's cell set back to basic starts another resolve on the same board.
			At (3, 3).removePiece ();
			At (3, 3).panel.setType (Def<BasicPanel> (), 0);
			Settle ();
		} finally {
			JMFRelay.dlgOnNoMoreMoves = null;
		}
		// The second resolve must not call the no-moves delegate again.
		Assert.Equal (1, calls);
		Assert.Equal (allowReset, gm.hasPossibleMove ());
		Assert.IsType<HorizontalPiece> (At (0, 0).piece.pd);
		Assert.Equal (allowReset, At (1, 0).piece.pd is NormalPiece);
	}

	[Fact]
	public void TheMoveRunsTheRelayAndScoresThroughIt ()
	{
		Start ();
		Mark (0, 0, 1, 0, 2, 1);
		var probe = new Probe ();
		chr.hiddenPerks.Add (probe);
		gm.currentCombo = 5;
		gm.swapRequest (2, 1, 0, -1);
		Host.Run (0.35f);
		// Three pieces at 7 each from the Probe give 21, and the combo restarts at 1 from the
		// preset 5.
		Assert.Equal (21, gm.score);
		Assert.Equal (1, gm.currentCombo);
		Assert.Equal ((1, 1, 0), (probe.moves, probe.combos, probe.ends));
		Settle ();
		Assert.Equal (1, probe.ends);
	}

	[Fact]
	public void BambooHoldsNoPieceAndIsBrokenBySplashOverItsDurability ()
	{
		Start ();
		At (1, 1).panel.setType (Def<RockPanel> (), 0);
		// The rock at (1, 1) has durability 0 and the one at (0, 1) has 1. The match below must
		// break the first into a filled basic cell and only wear the second down to 0.
		At (0, 1).panel.setType (Def<RockPanel> (), 1);
		Assert.False (At (1, 1).isFilled);
		Mark (0, 0, 1, 0, 2, 1);
		Assert.True (gm.swapRequest (2, 1, 0, -1));
		Settle ();
		Assert.IsType<BasicPanel> (At (1, 1).panel.pnd);
		Assert.True (At (1, 1).isFilled);
		Assert.IsType<RockPanel> (At (0, 1).panel.pnd);
		Assert.Equal (0, At (0, 1).panel.durability);
		Assert.True (Full ());
	}

	[Fact]
	public void AMatchBreaksIceAndLockAndAFrozenPieceDoesNotFall ()
	{
		Start ();
		Mark (0, 0, 1, 0, 2, 1);
		At (1, 0).panel.setType (Def<FrostPanel> (), 0);
		At (0, 0).panel.setType (Def<LockedPanel> (), 0);
		At (4, 3).panel.setType (Def<FrostPanel> (), 0);
		GamePiece frozen = At (4, 3).piece;
		// Emptying (4, 1) leaves a gap below the frozen piece, which must still not fall.
		At (4, 1).removePiece ();
		Assert.True (gm.swapRequest (2, 1, 0, -1));
		Settle ();
		Assert.IsType<BasicPanel> (At (1, 0).panel.pnd);
		Assert.IsType<BasicPanel> (At (0, 0).panel.pnd);
		Assert.Same (frozen, At (4, 3).piece);
		Assert.True (Full ());
	}

	[Fact]
	public void TappedCoinPotPaysAndNewPotsComeByTheirChance ()
	{
		Start ();
		At (2, 2).createObject (Def<CoinPiece> (), 0);
		Def<CoinPiece> ().chance = 100;
		int money = Player1.getMoney ();
		Tap (2, 2);
		Assert.Equal (money + Def<CoinPiece> ().coins, Player1.getMoney ());
		Assert.False (At (2, 2).isFilled);
		Host.Run (0.35f);
		// With chance 100, the refill drops a new pot at the top of column 2.
		Assert.IsType<CoinPiece> (At (2, 5).piece.pd);
		Assert.True (Full ());
	}

	[Fact]
	public void CivilianComesWhileWantedAndIsRescuedOnTheLastRow ()
	{
		Start ();
		wc.forceTreasureGame = true;
		wc.chanceToSpawn = 100;
		wc.maxOnScreen = 1;
		wc.numOfTreasures = 2;
		At (2, 5).removePiece ();
		At (2, 4).removePiece ();
		gm.notifyBoardHasChanged ();
		Host.Run (0.35f);
		Func<int, int, bool> civilian = (x, y) => At (x, y).piece.pd is CivilianPiece;
		// With at most one on screen, the only civilian must end up at (2, 4).
		Assert.Equal (Holes ((x, y) => x == 2 && y == 4), Holes (civilian));
		wc.numOfTreasures = 1;
		// Clearing column 2 beneath lets the civilian fall to the last row, where it counts as
		// rescued and leaves.
		for (int y = 0; y < 4; y++) At (2, y).removePiece ();
		gm.notifyBoardHasChanged ();
		Settle ();
		Assert.Equal (1, wc.treasuresCollected);
		Assert.Equal (Holes ((x, y) => false), Holes (civilian));
	}

	[Fact]
	public void SpawnPanelFeedsTheCellAlongGravity ()
	{
		Start ();
		At (3, 4).panel.setType (Def<SpawnPanel> (), 0);
		GamePiece above = At (3, 5).piece;
		At (3, 3).removePiece ();
		At (3, 2).removePiece ();
		gm.notifyBoardHasChanged ();
		while (!At (3, 2).isFilled) Host.Step ();
		// The new piece enters at the spawn cell's position and reaches its own cell one step
		// later.
		Assert.Equal (At (3, 4).position, At (3, 3).piece.thisPiece.transform.position);
		Host.Step ();
		Assert.Equal (At (3, 3).position, At (3, 3).piece.thisPiece.transform.position);
		Settle ();
		// The spawn cell holds no piece, and the piece above it never moves, so feeding comes only
		// from the spawn.
		Assert.False (At (3, 4).isFilled);
		Assert.Same (above, At (3, 5).piece);
		Assert.True (Full ());
	}
}
