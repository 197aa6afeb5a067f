/*
 * Tests that coins, honor, the selected character, its level, and per-level stars and hi scores
 * are written to prefs and read back after a save and reload. Coins and honor are expected to stop
 * at 999999.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class SavedDataTests
{
	public SavedDataTests () { Scene.New (); }

	[Fact]
	public void CoinsAndHonorAreCappedAndSavedForTheNextStart ()
	{
		Player1.addMoney (999000);
		// 999000 plus 5000 would make 1004000, so the cap holds it at 999999.
		Player1.addMoney (5000);
		Player1.addPremiumPoints (999999);
		Player1.addPremiumPoints (1);
		PlayerPrefs.Save ();
		PlayerPrefs.Reload ();
		Assert.Equal (999999, Player1.getMoney ());
		Assert.Equal (999999, ObscuredPrefs.GetInt ("money", 0));
		Assert.Equal (999999, ObscuredPrefs.GetInt ("premiumPoints", 0));
		Player1.useMoney (999999);
		Assert.Equal (0, ObscuredPrefs.GetInt ("money", -1));
	}

	[Fact]
	public void TheChosenCharacterAndItsLevelAreKept ()
	{
		Player1.setChar (5);
		Assert.Equal ("Tatsujin Ninja", Player1.chr.title);
		int level = Player1.chr.getLevel ();
		Player1.chr.AddExp (1000);
		PlayerPrefs.Save ();
		PlayerPrefs.Reload ();
		Assert.Equal (5, ObscuredPrefs.GetInt ("Selected Character", 0));
		// A new character object reads the saved level and exp ratio.
		var again = new TatsujinNinja ();
		Assert.True (again.getLevel () > level);
		Assert.Equal (Player1.chr.getLevel (), again.getLevel ());
		Assert.Equal (Player1.chr.getExpRatio (), again.getExpRatio ());
		Player1.setChar (0);
	}

	[Fact]
	public void StarProgressAndHiScoresAreKeptPerLevel ()
	{
		LevelManager.levelToUnlock = new[] { "Saved 2", "Saved 3" };
		LevelManager.setStarProgress ("Saved 3", 4);
		// Unlocking gives the first listed level a star progress of 1 and keeps the 4 already
		// stored for the second, while the unlisted "Saved 4" stays at 0.
		LevelManager.unlockTheNextLevel ();
		LevelManager.setHiScore ("Saved 2", 1234);
		PlayerPrefs.Save ();
		PlayerPrefs.Reload ();
		Assert.Equal (1, LevelManager.getStarProgress ("Saved 2"));
		Assert.Equal (4, LevelManager.getStarProgress ("Saved 3"));
		Assert.Equal (0, LevelManager.getStarProgress ("Saved 4"));
		Assert.Equal (1234, LevelManager.getHiScore ("Saved 2"));
	}
}
