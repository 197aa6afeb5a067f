/*
 * Checks the start and the end of a battle. The tests cover the objective text, the intro delay
 * before boosts work, the timed countdown, and win and loss screens with their rewards and
 * unlocks. They also cover Give Up before, during and after the battle, and wins by goal. Dispose
 * restores the character Battle.Use set up.
 */
using System;
using UnityEngine;
using Xunit;
using static Battle;

public class BattleStartEndTests : IDisposable
{
	public void Dispose () { Restore (); }

	/// <summary>
	/// Groups thousands the way the screen texts do; for example, 12345 becomes "12,345" with a
	/// comma separator.
	/// </summary>
	static string N (int n) { return string.Format ("{0:#,###0}", n); }

	[Fact]
	public void StartShowsTheObjectiveWithSkillAndStaminaMovesThenTheIntroStartsTheBattle ()
	{
		Use (0, new Perks[] { P<AddMoreTime> () });
		Player1.chr.increaseStamina ();
		Player1.chr.increaseStamina ();
		Load ("MaxMovesGame");
		Assert.Equal ("Get at least " + N (wc.scoreOne) + " score in\n27 moves~!", Text ("Objective"));
		// The AddMoreTime perk and two stamina points give 27 moves and 118 seconds.
		Assert.Equal (118f, wc.TimeGiven);
		Assert.False (gm.swapRequest (0, 0, 1, 0) || wc.isItemUsable);
		Scene.Click ("Start");
		// Boosts stay off at 1.6 seconds and are on at 1.8, so the intro ends between the two.
		Host.Run (1.6f);
		Assert.False (wc.isItemUsable);
		Host.Run (0.2f);
		Assert.True (wc.isItemUsable);
		Assert.Null (GameObject.Find ("StartGameDisplay"));
		Move ();
		Assert.Equal ("26", Text ("Moves"));
	}

	[Fact]
	public void TimedBattleCountsDownInGameTimeAndEndsWhenTheBoardSettles ()
	{
		Load ("TimedGame");
		Assert.Equal ("Get at least " + N (wc.scoreOne) + " score by\n90 seconds~!", Text ("Objective"));
		Begin ();
		Host.Run (10f);
		// Ten seconds of game time take the 90-second clock to "80".
		Assert.Equal ("80", Text ("Time"));
		// A one-point first star and an unreachable second one make exactly one star expected.
		wc.scoreOne = 1; wc.scoreTwo = 1000000;
		Move ();
		Host.Run (80f);
		Assert.True (gm.isGameOver && !wc.isItemUsable);
		Assert.Equal (StarReached.ONE, wc.sr);
		Assert.StartsWith ("You won the battle !", Text ("EndMessage"));
	}

	[Fact]
	public void WinShowsStarsRewardsHiScoreOpensTheNextLevelAndUnlocks ()
	{
		Use (0, new Perks[] { P<ExpUp> (), P<MoneyUp> () });
		Load ("MaxMovesGame");
		var lr = gm.GetComponent<LevelRewards> ();
		lr.twoStarRewards.money = 1;
		lr.unlockables = new[] { new GameObject ("TatsujinNinja") };
		var tatsujin = Player1.chrList.Find (c => c is TatsujinNinja);
		tatsujin.isUnlocked (false);
		wc.allowedMoves = 1;
		wc.scoreOne = 1; wc.scoreTwo = 2; wc.scoreThree = 1000000;
		int money = Player1.getMoney ();
		Begin ();
		Move ();
		// StarSlot2 is moved to a known spot, which its milestone must still hold 1.5 seconds
		// later, while the third stays at the origin.
		GameObject.Find ("StarSlot2").transform.position = new Vector3 (4, 5, 0);
		// The finally relocks the character, because the unlock would otherwise last beyond this
		// test.
		try {
			Assert.True (gm.isGameOver);
			Assert.Equal (StarReached.TWO, wc.sr);
			Assert.Equal ("Exp +12. You found 24 coins!", Text ("Rewards"));
			Assert.Equal (money + 24, Player1.getMoney ());
			Assert.Equal ("You won the battle !\nNew Hi Score ! : " + N (gm.score), Text ("EndMessage"));
			Assert.Equal (gm.score, LevelManager.getHiScore (LevelManager.currentLevel));
			Assert.Equal ((int) StarReached.TWO, LevelManager.getStarProgress (LevelManager.currentLevel));
			Assert.Equal (1, LevelManager.getStarProgress (LevelManager.levelToUnlock[0]));
			Assert.True (tatsujin.isUnlocked ());
			Host.Run (1.5f);
			Assert.Equal (new Vector3 (4, 5, 0), wc.starMilestone[1].transform.position);
			Assert.Equal (Vector3.zero, wc.starMilestone[2].transform.position);
			Scene.Click ("Next");
			Host.Run (0.5f);
			Assert.Equal ("Chapter 1", Application.loadedLevelName);
		} finally {
			tatsujin.isUnlocked (false);
		}
	}

	[Fact]
	public void LossSaysSoAndGiveUpGoesBackToTheChapter ()
	{
		Use (0, null, new[] { I<CollectOneItem> () });
		Load ("MaxMovesGame");
		wc.allowedMoves = 1;
		wc.scoreOne = 1000000;
		Begin ();
		Move ();
		Assert.True (gm.isGameOver);
		Assert.Equal (StarReached.NONE, wc.sr);
		Assert.Equal ("You lost the battle...", Text ("EndMessage"));
		Assert.Equal ("Give Up", Text ("NextText"));
		// A loss leaves the next level's progress at 0.
		Assert.Equal (0, LevelManager.getStarProgress (LevelManager.levelToUnlock[0]));
		// After the end, no swap is taken and no boost can be selected.
		Assert.False (gm.swapRequest (0, 0, 1, 0));
		Scene.Click ("Item1");
		Assert.Null (JMFItem.selected);
		Scene.Click ("Next");
		Host.Run (0.5f);
		Assert.Equal ("Chapter 1", Application.loadedLevelName);
	}

	// 0: before the start, 1: during the battle (asks first), 2: after the end
	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	[InlineData (2)]
	public void GiveUpRetriesTheLevelOnlyOnceTheBattleHasStarted (int when)
	{
		// Keeps the first GameManager to tell whether Give Up loaded the level again.
		var first = Load ("MaxMovesGame");
		if (when > 0) Begin ();
		if (when > 1) {
			wc.allowedMoves = 1;
			Move ();
		}
		Scene.Click ("GiveUp");
		if (when == 0) Assert.Equal ("Game not started yet..", Toasts ());
		if (when == 1) {
			Assert.Equal ("Give up and retry?", Scene.Text (Utils.confirmDialogBox));
			Scene.Click ("Yes");
		}
		Host.Run (0.8f);
		// A new manager appears only when the battle had begun.
		Assert.Equal (when > 0, first != JMFUtils.gm && JMFUtils.gm != null);
		Assert.Equal (LevelManager.currentLevel, Application.loadedLevelName);
	}

	// Each goal met wins, with at least one star, whatever the score.
	[Theory]
	[InlineData ("ShadedWithMaxMoves")]
	[InlineData ("getTypesGameWithMaxTime")]
	[InlineData ("getTreasureWithMaxMoves")]
	public void BattleWonOnItsGoalBeforeTheLimit (string kind)
	{
		Load (kind);
		// Moves the score target out of reach, sets two collection targets taken from row 3, and
		// asks for no treasures, so only the kind's own goal can end the battle.
		wc.scoreOne = 1000000;
		wc.typesToCollect = new[] { gm.board[0, 3].piece.slotNum, gm.board[1, 3].piece.slotNum };
		wc.numToCollect = new[] { 1, 1 };
		wc.numOfTreasures = 0;
		Begin ();
		// Hitting all eight cells of row 3 meets the collect goal and frees the board for the
		// other kinds.
		for (int x = 0; x < 8; x++) gm.hitCell (x, 3, 0);
		gm.notifyBoardHasChanged ();
		Settle ();
		Assert.True (gm.isGameOver);
		Assert.Equal (StarReached.ONE, wc.sr);
		Assert.StartsWith ("You won the battle !", Text ("EndMessage"));
	}
}
