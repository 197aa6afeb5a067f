/*
 * Plays Survival runs from start to end. Load seeds Random, sets the difficulty, and hooks level
 * loading so that "Survival" builds a battle scene of the given kind; it then taps Start and runs
 * 2 s. NoMoves, Kill and GameOver drive the board through the shared static state that Load sets,
 * and `loaded` keeps the last level name so a test can check the return to the menu.
 */
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using static Battle;

/// <summary>Survival (CustomGameMode) loaded as the start program loads it.</summary>
public class SurvivalTests
{
	/// <summary>
	/// This is set by the load hook on every level load, the menu included.
	/// </summary>
	static string loaded;

	static void Load (string kind, int difficulty)
	{
		Scene.New ();
		// A fixed seed makes the board and the random draws the same on every run.
		Random.InitState (3);
		Player1.customGameDifficulty = difficulty;
		// Only "Survival" builds a scene; other loads are just recorded.
		Host.onLoadLevel = n => { loaded = n; if (n == "Survival") BattleScene.Build (kind); };
		Application.LoadLevel ("Survival");
		Host.Step ();
		gm = JMFUtils.gm;
		Scene.Click ("Start");
		Host.Run (2f);
	}

	/// <summary>Colours (x + 2y) % 5 leave no move: the board runs out of moves.</summary>
	static void NoMoves ()
	{
		foreach (Board b in gm.board) b.reset (Def<NormalPiece> (), (b.arrayRef[0] + 2 * b.arrayRef[1]) % 5);
		gm.notifyBoardHasChanged ();
		Settle ();
	}

	static void Kill (Boss boss)
	{
		// Each pass hits the boss's master cell and steps one frame. The 40-hit bound stops a boss
		// that never dies.
		for (int hits = 0; boss.currentHp > 0; hits++) {
			Assert.InRange (hits, 0, 40);
			var m = boss.bpRef.master;
			gm.hitCell (m.arrayRef[0], m.arrayRef[1], 0);
			gm.notifyBoardHasChanged ();
			Host.Step ();
		}
		// Runs 5.2 s after the death before the caller checks the results.
		Host.Run (5.2f);
	}

	static int Lives { get { return int.Parse (Text ("Lives")); } }

	/// <summary>Runs out of moves until the lives are gone; the dialog's Ok goes back to the menu.</summary>
	static void GameOver (string message)
	{
		// Each pass must cost exactly one life, and the board must have a move again unless that
		// was the last life. With 3 lives: 2, 1, 0, with a move, a move, none.
		for (int lives = Lives; lives > 0; lives--) {
			NoMoves ();
			Host.Run (0.3f);
			Assert.Equal (lives - 1, Lives);
			Assert.Equal (lives > 1, gm.hasPossibleMove ());
		}
		// Two seconds lets the dialog come up. After Ok and 0.7 s, the main menu must have loaded.
		Host.Run (2f);
		Assert.Equal (message, GameObject.Find ("Accept Dialog(Clone)").GetComponentInChildren<tk2dTextMesh> ().text);
		Scene.Click ("Ok");
		Host.Run (0.7f);
		Assert.Equal ("Menu - Main", loaded);
	}

	[Fact]
	public void RescueRunAttacksEveryFewMovesRewardsRescuesGivesAssistsAndEndsOnLives ()
	{
		// The high scores are zeroed so that only this standard-mode run writes to rank B and the
		// other two ranks stay zero.
		Player1.RankCTreasureHi = Player1.RankBTreasureHi = Player1.RankATreasureHi = 0;
		Load ("treasure", CustomGameDifficulty.StandardMode);
		Assert.Equal ("Civilians rescued :", Text ("ObjectiveLabel"));
		int moves = 0;
		// The outpost panel must appear after 8 to 10 moves; the bound of 11 stops the loop either
		// way.
		while (Panels<OutpostPanel> () == 0 && moves < 11) {
			Move ();
			moves++;
		}
		Assert.InRange (moves, 8, 10);

		int money = Player1.getMoney ();
		var civilian = Def<CivilianPiece> ();
		// Three rounds fill the bottom row with civilians and let the board settle; 12 to 24
		// rescues must follow.
		for (int round = 0; round < 3; round++) {
			for (int x = 0; x < 8; x++) gm.board[x, 0].reset (civilian, 0);
			gm.notifyBoardHasChanged ();
			Settle ();
		}
		int rescued = JMFUtils.wc.treasuresCollected;
		Assert.InRange (rescued, 12, 24);
		// 0.2 s per rescue gives the counter time to show them all.
		Host.Run (0.2f * rescued);
		Assert.Equal (rescued.ToString (), Text ("ObjectiveCount"));
		Assert.True (Player1.getMoney () > money);
		Assert.Equal (rescued, (int) Player1.RankBTreasureHi);
		Assert.Equal (rescued, ObscuredPrefs.GetInt ("TreasureRankB", 0));
		Assert.Equal (0, Player1.RankCTreasureHi + Player1.RankATreasureHi);

		int assists = int.Parse (Text ("Assists")), score = gm.score;
		Assert.True (assists > 0);
		// While assists remain, the assist background is green.
		Assert.Equal (Color.green, GameObject.Find ("AssistBg").GetComponent<tk2dSprite> ().color);
		Scene.Click ("Assist");
		Settle ();
		Host.Run (0.2f);
		Assert.Equal ((assists - 1).ToString (), Text ("Assists"));
		Assert.True (gm.score > score);
		Assert.Contains ("Assist Call!!", Toasts ());

		GameOver ("You managed to rescue " + rescued + " civilians!");
	}

	[Fact]
	public void BossRunCountsKillsPaysLootBringsTheNextBossesAndEndsOnLives ()
	{
		Player1.RankABossHi = 0;
		// In turbo mode the kills are recorded as rank A.
		Load ("boss", CustomGameDifficulty.TurboMode);
		var bosses = Def<BossPanel> ().bosses;
		Assert.Equal ("Bosses Killed", Text ("ObjectiveLabel"));
		for (int kills = 1; kills <= 2; kills++) {
			Assert.Single (bosses);
			int money = Player1.getMoney ();
			Kill (bosses[0]);
			Assert.Empty (bosses);
			Assert.Equal (kills.ToString (), Text ("ObjectiveCount"));
			Assert.Contains ("Kill Loot : " + (Player1.getMoney () - money) + " coins", Toasts ());
			Assert.Equal (kills, (int) Player1.RankABossHi);
			Assert.Equal (kills, ObscuredPrefs.GetInt ("BossRankA", 0));
			// The next boss must come within 15 moves, with the board settled after each move.
			for (int moves = 0; bosses.Count == 0; moves++) {
				Assert.InRange (moves, 0, 14);
				Move ();
				Assert.True (gm.isSettled);
			}
			Assert.Contains ("BOSS WARNING !!!", Toasts ());
			// A new boss shows its hp as "max / max".
			Assert.Equal (bosses[0].ability.hpMax + " / " + bosses[0].ability.hpMax, Scene.Text (bosses[0].bossGo));
		}
		// From 80 kills, with two boss slots, the countdown drawn when a boss comes into an empty
		// board stays above zero, so a second boss still comes.
		foreach (var (field, value) in new[] { ("currentKills", 80), ("maxBosses", 2) })
			typeof (CustomGameMode).GetField (field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue (JMFUtils.cgm, value);
		// Reseeding after the fields are set makes the countdown draws repeat; one more kill makes
		// the 81 in the message.
		Random.InitState (6);
		Kill (bosses[0]);
		for (int moves = 0; bosses.Count < 2; moves++) {
			Assert.InRange (moves, 0, 25);
			Move ();
		}
		GameOver ("You managed to kill 81 Bosses!");
	}

	[Fact]
	public void ASecondRunIsNotPlayedByTheFirstRunsListeners ()
	{
		Load ("treasure", CustomGameDifficulty.CasualMode);
		NoMoves ();
		// The first run is left with no moves. The second run must lose only one life and get a
		// move back.
		Load ("treasure", CustomGameDifficulty.CasualMode);
		int lives = Lives;
		NoMoves ();
		Host.Run (0.3f);
		Assert.Equal (lives - 1, Lives);
		Assert.True (gm.hasPossibleMove ());
	}
}
