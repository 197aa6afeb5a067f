/*
 * Tests the level and chapter buttons: lock state, stars, hi scores, chapter star totals and the
 * chapter's unlock reward, the first-time marker, per-screen scroll memory, and single-scene
 * loading and quitting. The helpers build a LevelButton and its config on a new scene, wire the
 * children, and step once so the config reads progress written beforehand through LevelManager.
 * Unique names from U keep saved progress from one test out of the others. Go clicks, runs the
 * host long enough for the fade, and returns the scene that is then loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Menu;

public class MenuLevelTests
{
	public MenuLevelTests () { Scene.New (); }

	/// <summary>
	/// Yellow marks a won star and white an unwon one.
	/// </summary>
	static readonly Color Y = Color.yellow, W = Color.white;

	/// <summary>
	/// first sets LevelProgressOverride, which the test expects to open a level that has no saved
	/// progress.
	/// </summary>
	static LevelConfig Level (string scene, bool first = false)
	{
		var lb = Scene.Add<LevelButton> ("Level 1");
		var lc = lb.gameObject.AddComponent<LevelConfig> ();
		var open = Child (lb.gameObject, "Unlocked");
		(lb.sceneToPlayName, lc.lb, lc.LevelProgressOverride) = (scene, lb, first);
		(lc.locked, lc.unlocked) = (new[] { Child (lb.gameObject, "Locked") }, new[] { open });
		lc.stars = new[] { 1, 2, 3 }.Select (i => On<tk2dSprite> (open, "Star " + i)).ToArray ();
		lc.scoreText = Text (open, "Score");
		// One step lets the config read saved progress and set the lock markers, stars and score.
		Host.Step ();
		return lc;
	}

	static void Reach (string level, StarReached s) { LevelManager.setStarProgress (level, (int)s); }

	/// <summary>Clicks, lets the fade run, and names the scene then loaded.</summary>
	static string Go (System.Action click) { click (); Host.Run (0.5f); return Application.loadedLevelName; }

	static Color[] Stars (LevelConfig lc) { return lc.stars.Select (s => s.color).ToArray (); }

	static bool Shows (LevelConfig lc) { return lc.unlocked[0].activeSelf && !lc.locked[0].activeSelf; }

	/// <summary>
	/// Chapter starts a new scene on each call, so building it again rereads the saved stars after
	/// progress changes.
	/// </summary>
	static ChapterConfig Chapter (string first, bool single, bool opens, params string[] levels)
	{
		Scene.New ();
		var lb = Scene.Add<LevelButton> ("Chapter");
		var cc = lb.gameObject.AddComponent<ChapterConfig> ();
		(lb.singleSceneName, cc.lb, cc.singleChapterOnly, cc.LevelProgressOverride) = (first, lb, single, opens);
		(cc.locked, cc.unlocked) = (Child (lb.gameObject, "Locked"), Child (lb.gameObject, "Unlocked"));
		cc.starsGainedText = Text (cc.unlocked, "Stars");
		cc.starsGainedText.text = "( ? )";
		cc.levelsInChapterName = levels;
		// The reward object is named after the skill class that the chapter test expects to
		// unlock.
		cc.finishUnlockables = new Object[] { Host.NewPrefab ("ReduceOneType") };
		Host.Step ();
		return cc;
	}

	[Fact]
	public void AReachedLevelShowsItsStarsAndHiScoreAndPlays ()
	{
		string chapter = U ("Chapter"), level = U ("Level");
		Open (chapter);
		// Two stars show as yellow, yellow, white.
		Reach (level, StarReached.TWO);
		LevelManager.setHiScore (level, 1234567);
		var lc = Level (level);
		lc.lb.sceneToUnlockName = new[] { "Next" };
		Assert.True (Shows (lc));
		Assert.Equal ("Hi Score : 1,234,567", lc.scoreText.text);
		Assert.Equal (new[] { Y, Y, W }, Stars (lc));
		// Playing from the chapter menu loads the level, records the chapter as the screen that
		// was open, and records the level as current.
		Assert.Equal ((level, chapter, level), (Go (() => lc.SendMessage ("executeFromChapterMenu")), LevelManager.currentChapter, LevelManager.currentLevel));
		Assert.Equal (new[] { "Next" }, LevelManager.levelToUnlock);
	}

	[Fact]
	public void ALevelIsLockedUntilReachedUnlessFirst ()
	{
		string screen = U ("Chapter"), level = U ("Level");
		Open (screen);
		var lc = Level (level);
		Assert.True (lc.locked[0].activeSelf && !lc.unlocked[0].activeSelf);
		// A locked level does not load, so the chapter screen stays loaded.
		Assert.Equal (screen, Go (lc.lb.executeFromChapterMenu));

		// A level reached with no stars still opens, with a hi score of 0.
		Reach (level, StarReached.NONE);
		Scene.New ();
		lc = Level (level);
		Assert.True (Shows (lc));
		Assert.Equal ("Hi Score : 0", lc.scoreText.text);
		Scene.New ();
		Assert.True (Shows (Level (U ("Level"), first: true)));
	}

	[Fact]
	public void AChapterShowsLockedOrItsStarsAndUnlocksWhenAllAreWon ()
	{
		// The skill is forced locked so that the test can see a full chapter unlock it.
		var skill = Assert.Single (Player1.perkList, p => p is ReduceOneType);
		skill.isUnlocked (false);
		string first = U ("Chapter"), a = U ("A"), b = U ("B"), c = U ("C");
		var cc = Chapter (first, false, false, a, b, c);
		// The chapter's first scene has no progress yet, so the chapter is locked.
		Assert.True (cc.locked.activeSelf && !cc.unlocked.activeSelf);

		Reach (first, StarReached.NONE);
		Reach (a, StarReached.THREE);
		Reach (b, StarReached.ONE);
		cc = Chapter (first, false, false, a, b, c);
		Assert.True (cc.unlocked.activeSelf && !cc.locked.activeSelf);
		// Three stars on a, one on b and none on c give 4 of the 9 that three levels allow, and
		// the reward stays locked.
		Assert.Equal ("( 4 of 9 )", cc.starsGainedText.text);
		Assert.False (skill.isUnlocked ());

		foreach (var l in new[] { b, c }) Reach (l, StarReached.THREE);
		// Three stars on all three levels make 9 of 9; that unlocks the skill, toasts it, and adds
		// it to slot 4's perks with one hidden perk.
		Assert.Equal ("( 9 of 9 )", Chapter (first, false, false, a, b, c).starsGainedText.text);
		Assert.True (skill.isUnlocked ());
		Assert.Equal ("Skillful unlocked!", Toast ());
		Assert.Contains (skill, Player1.chrList[4].perks);
		Assert.Single (Player1.chrList[4].hiddenPerks);
	}

	[Fact]
	public void ASingleChapterShowsMasteredOnceAStarIsWon ()
	{
		string first = U ("Dojo"), level = U ("Dojo 1");
		// A single-chapter button opened by the override shows "( ? )" until its level has a star.
		var cc = Chapter (first, true, true, level);
		Assert.True (cc.unlocked.activeSelf);
		Assert.Equal ("( ? )", cc.starsGainedText.text);
		Reach (level, StarReached.ONE);
		Assert.Equal ("( MASTERED )", Chapter (first, true, true, level).starsGainedText.text);
	}

	[Fact]
	public void TheFirstTimeMarkerGoesOnceItsLevelIsReached ()
	{
		var lb = Scene.Add<LevelButton> ("Level 1");
		lb.sceneToPlayName = U ("Level");
		FirstTimeChapter Mark ()
		{
			var m = Scene.Add<FirstTimeChapter> ("New!");
			m.levelRef = lb;
			// Starting at scale zero lets the check see the marker grow to full size when it
			// stays.
			m.transform.localScale = Vector3.zero;
			Host.Step ();
			return m;
		}
		var mark = Mark ();
		Assert.True (mark && mark.transform.localScale == Vector3.one);
		Reach (lb.sceneToPlayName, StarReached.NONE);
		// Once the level is reached, the marker is gone, so Unity's bool check on the component is
		// false.
		Assert.False (Mark ());
	}

	[Fact]
	public void EachChapterScreenKeepsItsOwnScrollPosition ()
	{
		string one = U ("Chapters"), two = U ("Chapters");
		tk2dUIScrollableArea Screen (string name)
		{
			Open (name);
			var s = Scene.Add<ChapterScrollController> ("Scroll");
			s.scrollUnit = Scene.Add<tk2dUIScrollableArea> ("Area");
			Host.Step ();
			return s.scrollUnit;
		}
		// Scrolling on the first screen stores 0.4 for that screen, and the second screen still
		// starts at 0.
		Screen (one).Value = 0.4f;
		GameObject.Find ("Scroll").SendMessage ("onScroll");
		var area = Screen (two);
		Assert.Equal (0f, area.Value);
		area.Value = 0.9f;
		GameObject.Find ("Scroll").SendMessage ("onScroll");
		// Reopening each screen brings back its own stored value.
		Assert.Equal (0.4f, Screen (one).Value);
		Assert.Equal (0.9f, Screen (two).Value);
	}

	[Fact]
	public void SingleSceneLoadsUnlessLockedAndQuitShowsTheExitAd ()
	{
		var screen = U ("Menu");
		Open (screen);
		var lb = Scene.Add<LevelButton> ("Mode");
		var open = Child (lb.gameObject, "Unlocked");
		// With its unlocked child inactive, the button counts as locked and the current scene
		// stays.
		open.SetActive (false);
		lb.singleSceneName = U ("Survival");
		Assert.Equal (screen, Go (lb.executeSingleScene));
		open.SetActive (true);
		Assert.Equal (lb.singleSceneName, Go (lb.executeSingleScene));

		// A button with no unlocked child loads its scene freely.
		lb = Scene.Add<LevelButton> ("Plain");
		lb.singleSceneName = U ("Boss");
		Assert.Equal (lb.singleSceneName, Go (lb.executeSingleScene));
		// For an unpaid player with ads set up, quitting shows the exit interstitial.
		Paid (false);
		AppLiftAds.StartAppLift ();
		Assert.Contains ("ad: interstitial (exit)", Lines (lb.executeQuit));
	}
}
