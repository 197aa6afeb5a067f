using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The Training Dojo: each lesson's scene is a move battle with a TutorialMode, on a prepared
/// one-row board 0 0 1 0 whose one move is the swipe of (2, 0) to the right.
/// </summary>
public class TutorialTests
{
	static readonly string[] lessons = { "tutorial_01_01", "tutorial_01_02", "tutorial_01_03", "tutorial_01_04", "tutorial_01_05", "tutorial_01_06" };
	static GameManager gm;
	static string loaded;

	static void Build (TutorialMode.TutorialType tt)
	{
		gm = BattleScene.Build ("MaxMovesGame");
		gm.boardWidth = 4;
		gm.boardHeight = 1;
		gm.createBoard ();
		var go = new GameObject ("TutorialMode");
		go.SetActive (false);
		var tutorial = go.AddComponent<TutorialMode> ();
		tutorial.tt = tt;
		tutorial.startGameDisplay = GameObject.Find ("StartGameDisplay");
		go.SetActive (true);
	}

	/// <summary>Taps the dialog's Ok, if one is up, and lets it close (a scene may fade in meanwhile).</summary>
	static void Ok ()
	{
		GameObject.Find ("Ok")?.GetComponent<tk2dUIItem> ().SimulateClick ();
		Host.Run (0.3f);
	}

	[Fact]
	public void EachLessonsDialogsStartTheBattleWaitForNoMovesAndLoadTheNextUntilChuninIsUnlocked ()
	{
		Scene.New ();
		UnityEngine.Random.InitState (1);
		var chunin = Player1.chrList.Find (c => c is ChuninNinja);
		chunin.isUnlocked (false);
		Host.onLoadLevel = n => {
			loaded = n;
			int i = Array.IndexOf (lessons, n);
			if (i >= 0) Build ((TutorialMode.TutorialType) i);
		};
		Application.LoadLevel (lessons[0]);
		for (int i = 0; i < lessons.Length; i++) {
			Assert.Equal (lessons[i], loaded);
			Host.Step ();
			for (int x = 0; x < 4; x++) gm.board[x, 0].reset (gm.pieceManager.GetComponent<NormalPiece> (), x == 2 ? 1 : 0);
			Assert.Null (GameObject.Find ("StartGameDisplay"));
			for (int dialogs = 0; !JMFUtils.wc.isItemUsable; dialogs++) {
				Assert.InRange (dialogs, 0, 3);
				Assert.False (gm.swapRequest (2, 0, 1, 0));
				Ok ();
			}
			Assert.True (gm.swapRequest (2, 0, 1, 0));
			// The player plays on while the new pieces leave a move.
			for (int frames = 0; GameObject.Find ("Ok") == null; frames++) {
				Assert.InRange (frames, 0, 5000);
				Host.Step ();
				if (gm.isSettled && gm.hasPossibleMove ()) Assert.True (gm.swapRequest (0, 0, 1, 0) || gm.swapRequest (1, 0, 1, 0) || gm.swapRequest (2, 0, 1, 0));
			}
			Assert.False (gm.hasPossibleMove () || gm.isGameOver);
			Assert.False (chunin.isUnlocked ());
			for (int dialogs = 0; loaded == lessons[i]; dialogs++) {
				Assert.InRange (dialogs, 0, 7);
				Ok ();
			}
		}
		Host.Run (0.3f); // the fade-in ends
		Assert.Equal ("Menu - Main", loaded);
		Assert.True (chunin.isUnlocked ());
		Assert.Equal (2, LevelManager.getStarProgress (lessons[5]));
		Host.onLoadLevel = null;
	}
}
