/*
 * Exercises the boss fights. Enemy turns are driven by the player's moves, and minions and
 * outposts take damage from nearby clears. The tests also cover a minion boxed in by rocks,
 * Masochist payouts, and how a boss dying near the end decides the result. Moves go through
 * Battle.Move, which settles the board, makes the first legal swap and settles again.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Battle;

public class BattleEnemyTests : IDisposable
{
	public void Dispose () { Restore (); }

	/// <summary>
	/// Totals the obstacle panels that enemy attacks can leave, used to tell whether an attack
	/// landed.
	/// </summary>
	static int Obstacles () { return Panels<RockPanel> () + Panels<FrostPanel> () + Panels<LockedPanel> () + Panels<TrapPanel> (); }

	[Fact]
	public void EnemiesActOnMovesMasochistPaysAndKillingTheLastBossWinsTheBattle ()
	{
		Use (0, new Perks[] { P<Masochist> () }, new[] { I<ArrowHItem> () });
		Load ("bossFightWithMaxMoves");
		var boss = Def<BossPanel> ().bosses[0];
		boss.bossGo.GetComponent<tk2dUIItem> ().SimulateClick ();
		Assert.Equal ("Boss Abilities\nMoves ( every 2~4 turns )\n3 Attacks ( every 2~4 turns )\n\n- Bamboo Attack    - Stun Attack\n- Create Minions", Toasts ());
		// At the start the board has four boss cells, two minions and one outpost.
		Assert.Equal ((4, 2, 1), (Panels<BossPanel> (), Panels<MinionPanel> (), Panels<OutpostPanel> ()));
		int money = Player1.getMoney ();
		Begin ();
		Move ();
		Assert.Equal (3, Panels<MinionPanel> ());
		// Seven more moves give the enemies enough turns to attack, and each attack pays
		// Masochist.
		for (int i = 0; i < 7; i++) Move ();
		Assert.True (Obstacles () > 0);
		Assert.True (Player1.getMoney () > money);

		boss.currentHp = 1;
		// Finds a normal piece whose y equals the boss master's y or is one greater, so the
		// horizontal arrow sweeps a row the boss stands in.
		var row = Array.Find (gm.board.Cast<Board> ().ToArray (), b => b.piece?.pd is NormalPiece && b.arrayRef[1] - boss.bpRef.master.arrayRef[1] is 0 or 1);
		int score = gm.score;
		Scene.Click ("Item1");
		Tap (row.arrayRef[0], row.arrayRef[1]);
		Assert.True (boss.isDead);
		Assert.True (gm.score >= score + 20000);
		Settle ();
		// The win is not declared at the kill; it comes only after the boss leaves, hence the run
		// of five seconds and another settle.
		Assert.False (gm.isGameOver);
		Host.Run (5f);
		Settle ();
		Assert.True (wc.isBossKilled && gm.isGameOver);
		Assert.Equal (0, Panels<BossPanel> ());
		Assert.StartsWith ("You won the battle !", Text ("EndMessage"));
	}

	[Fact]
	public void MinionsAndOutpostsAreHurtBySplashDieAndScore ()
	{
		Use (0, new Perks[] { P<UnlimitedItems> () }, new[] { I<CollectOneItem> () }, 5);
		Load ("bossFightWithMaxMoves");
		Begin ();
		Scene.Click ("Item1");
		Tap (1, 2);
		// The loop below expects 14 for a single cell, so the extra 1000 comes from the minion at
		// (1, 1), which is basic and refilled by the check below.
		Assert.Equal (1000 + 14, gm.score);
		Host.Run (2.1f);
		Settle ();
		Assert.True (gm.board[1, 1].panel.pnd is BasicPanel && gm.board[1, 1].isFilled);
		// Cascades next to the outpost hurt it too.
		for (int i = 0; i < 3 && Panels<OutpostPanel> () > 0; i++) {
			int score = gm.score, hp = gm.board[0, 7].panel.durability;
			var next = gm.board[1, 7].piece.pd is NormalPiece ? gm.board[1, 7] : gm.board[0, 6];
			Scene.Click ("Item1");
			Tap (next.arrayRef[0], next.arrayRef[1]);
			// hp is read before the tap. When it was already 0, this tap finishes the outpost and
			// adds 5000 on top of the cell's 14.
			Assert.Equal (score + 14 + (hp == 0 ? 5000 : 0), gm.score);
			Settle ();
		}
		Assert.Equal (0, Panels<OutpostPanel> ());
	}

	[Fact]
	public void AMinionWithNowhereToMoveKeepsItsCell ()
	{
		Load ("bossFightWithMaxMoves");
		Begin ();
		var minion = Def<MinionPanel> ().minions.Find (m => m.bpRef.master == gm.board[1, 1]);
		foreach (var (x, y) in new[] { (0, 1), (2, 1), (1, 0), (1, 2) }) gm.board[x, y].panel.setType (Def<RockPanel> (), 5);
		// min and max of 1 make the minion try to move on every turn.
		minion.ability = new EnemyDefinition { canMove = true, canAttack = true, causesBamboo = true, minTurnToMove = 1, maxTurnToMove = 1 };
		minion.ability.init ();
		Move ();
		Assert.True (gm.board[1, 1].panel.pnd is MinionPanel);
		// The rock count stays at the four placed, so the minion neither moved nor added one.
		Assert.Equal (4, Panels<RockPanel> ());
	}

	[Fact]
	public void MasochistPaysAgainInABattleAfterOneLeftDuringItsCooldown ()
	{
		Use (0, new Perks[] { P<Masochist> () });
		for (int battle = 0; battle < 2; battle++) {
			Load ("bossFightWithMaxMoves");
			Begin ();
			int money = Player1.getMoney ();
			// Each battle stops at its first payout, which leaves it while the perk is cooling
			// down; the second battle must still pay.
			for (int moves = 0; moves < 15 && Player1.getMoney () == money; moves++) Move ();
			Assert.True (Player1.getMoney () > money);
		}
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void ABossKilledInTheLastSecondWinsTheBattleAndOneAliveLosesIt (bool killed)
	{
		Use (0, null, new[] { I<ArrowHItem> () });
		Load ("bossFightWithMaxTime");
		Begin ();
		var boss = Def<BossPanel> ().bosses[0];
		boss.currentHp = killed ? 2 : 20;
		// One second left, so the clock runs out during the 1.5 seconds run below.
		wc.TimeGiven = 1;
		var cell = Array.Find (gm.board.Cast<Board> ().ToArray (), b => b.piece?.pd is NormalPiece && b.arrayRef[1] == boss.bpRef.master.arrayRef[1]);
		Scene.Click ("Item1");
		Tap (cell.arrayRef[0], cell.arrayRef[1]);
		Host.Run (1.5f);
		Settle ();
		Assert.True (gm.isGameOver);
		Assert.Equal (killed, Text ("EndMessage").StartsWith ("You won"));
		// The dying boss leaves the board after the end, with a match standing: nothing that follows counts.
		int score = gm.score;
		// Colour 0 on the first three cells of row 0 leaves a match standing after the end. Over
		// ten more seconds, neither the score nor its "#,###0" text may change.
		for (int x = 0; x < 3; x++) gm.board[x, 0].piece.slotNum = 0;
		Host.Run (10f);
		Assert.Equal ((score, score.ToString ("#,###0")), (gm.score, Text ("Score")));
	}
}
