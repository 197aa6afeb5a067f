/*
 * Tests the character menu pieces: the character picker, stat buttons, the stat reset, the info
 * dialogs, the currency panel, level-ups and the unlockables selector. Each test builds the
 * component on a fresh scene, wires its children by hand, steps the host, then clicks and reads
 * the resulting text. The class records the selected character's slot and restores it in Dispose,
 * while the constructor selects slot 0 so every test starts on the first character. Toasts and
 * dialogs are read through the Menu helpers, and Toast destroys the toast it reads, so each check
 * sees only the newest one.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Menu;

public class MenuCharacterTests : IDisposable
{
	/// <summary>
	/// Field initializers run before the constructor body, so this holds the player's slot from
	/// before setChar (0), and Dispose puts it back.
	/// </summary>
	readonly int slot = Player1.chrList.IndexOf (Player1.chr);

	public MenuCharacterTests () { Scene.New (); Player1.setChar (0); }

	public void Dispose () { Player1.setChar (slot); }

	/// <summary>
	/// Pick builds a picker with the children the component is wired to: a name text, a face
	/// sprite, and locked and unlocked markers.
	/// </summary>
	static LoadChar Pick (int slot)
	{
		var l = Scene.Add<LoadChar> ("Char " + slot);
		(l.charSlot, l.title, l.image) = (slot, Text (l.gameObject, "Name"), On<tk2dSprite> (l.gameObject, "Face"));
		(l.locked, l.unlocked) = (Child (l.gameObject, "Locked"), Child (l.gameObject, "Unlocked"));
		return l;
	}

	[Fact]
	public void APickedCharacterIsChosenIfOpenElseItsHintShows ()
	{
		// Slot 6 is forced locked so the hint path runs whatever the saved progress is.
		Player1.chrList[6].isUnlocked (false);
		// Selecting slot 1 first means the later check that slot 0 is chosen proves that the click
		// changed the selection.
		Player1.setChar (1);
		var (genin, rounin) = (Pick (0), Pick (6));
		// One step lets the pickers fill in their names, sprites and lock markers.
		Host.Step ();
		Assert.Equal (("Genin Ninja", "charGeninNinja", "Rounin"), (genin.title.text, genin.image.spriteName, rounin.title.text));
		Assert.True (genin.unlocked.activeSelf && !genin.locked.activeSelf);
		Assert.True (rounin.locked.activeSelf && !rounin.unlocked.activeSelf);
		genin.SendMessage ("setChar");
		Assert.Same (Player1.chrList[0], Player1.chr);
		// Clicking a locked character shows its unlock hint as a toast and leaves slot 0 chosen.
		rounin.SendMessage ("setChar");
		Assert.Equal ("Unlock by :\nDefeat the bosses of the last chapter!", Toast ());
		Assert.Same (Player1.chrList[0], Player1.chr);
	}

	/// <summary>
	/// Stat makes a clickable item that calls executeClick and carries a CharStatsButton of the
	/// given kind, so Scene.Click can find it by name.
	/// </summary>
	static GameObject Stat (string name, StatButton kind)
	{
		var b = Scene.Add<tk2dUIItem> (name);
		b.SendMessageOnClickMethodName = "executeClick";
		b.gameObject.AddComponent<CharStatsButton> ().iAmA = kind;
		return b.gameObject;
	}

	[Fact]
	public void StatButtonsAddAfterConfirmingWhilePointsRemain ()
	{
		var c = Player1.chr;
		// With 100 exp and the stats reset, the character has points to spend; none are spent yet,
		// so the reset button stays hidden.
		c.AddExp (100);
		c.resetStats ();
		var ctl = Scene.Add<CharStatsButton> ("Stats");
		(ctl.staminaBtn, ctl.chiBtn) = (Stat ("Stamina", StatButton.STAMINA), Stat ("Chi", StatButton.CHI));
		(ctl.luckBtn, ctl.resetBtn) = (Stat ("Luck", StatButton.LUCK), Stat ("Reset", StatButton.RESET));
		Host.Step ();
		Assert.False (ctl.resetBtn.activeSelf);
		Scene.Click ("Stamina");
		// Answering No leaves stamina at its base of 1.
		Answer ("No");
		Assert.Equal (1, c.getStamina ());
		// Each Yes adds one point, taking all three stats from 1 to 2 and bringing out the reset
		// button.
		foreach (var n in new[] { "Stamina", "Chi", "Luck" }) {
			Scene.Click (n);
			Assert.Equal ("Add " + n + "?", Box ());
			Answer ("Yes");
		}
		Assert.Equal ((2, 2, 2, true), (c.getStamina (), c.getChi (), c.getLuck (), ctl.resetBtn.activeSelf));
		// Spending the rest on luck runs remainingStats down to 0, after which the three add
		// buttons hide.
		while (c.remainingStats > 0) { Scene.Click ("Luck"); Answer ("Yes"); }
		Assert.False (ctl.staminaBtn.activeSelf || ctl.chiBtn.activeSelf || ctl.luckBtn.activeSelf);
	}

	[Fact]
	public void ResettingStatsCostsTenHonor ()
	{
		var c = Player1.chr;
		int honor = Player1.getPremiumPoints ();
		// This leaves exactly 10 honor, the price of a reset, so the first reset brings honor to
		// 0.
		Player1.usePremiumPoints (honor - 10);
		c.increaseStamina ();
		Stat ("Reset", StatButton.RESET);
		Scene.Click ("Reset");
		Assert.Equal ("Confirm spend 10 honor to reset stats?", Box ());
		Answer ("Yes");
		Assert.Equal ((0, 1, "Stats Reset!"), (Player1.getPremiumPoints (), c.getStamina (), Toast ()));
		// 9 honor is one short, so the reset is refused with a toast, shows no confirm box and
		// leaves chi at 2.
		Player1.addPremiumPoints (9);
		c.increaseChi ();
		Scene.Click ("Reset");
		Assert.Null (Box ());
		Assert.Equal ((9, 2, "Not honorable enough..."), (Player1.getPremiumPoints (), c.getChi (), Toast ()));
		// This undoes the added stat and restores the honor: 9 is on hand, so adding honor - 9
		// brings back the starting amount.
		c.resetStats ();
		Player1.addPremiumPoints (honor - 9);
	}

	[Fact]
	public void CharacterInfoDialogsAndCurrency ()
	{
		var info = Scene.Add<CharShowInfo> ("Info");
		info.executeClick ();
		Assert.Equal (Player1.chr.desc, Box ("Ok Dialog"));
		info.iAmA = CharShowInfo.InfoType.STATS_INFO;
		info.executeClick ();
		Assert.StartsWith ("Genin Ninja Stats\n", Box ("Ok Dialog"));

		// This leaves 12345 coins, which checks the thousands separator in "12,345".
		Player1.useMoney (Player1.getMoney () - 12345);
		Player1.usePremiumPoints (Player1.getPremiumPoints ());
		var cur = Scene.Add<CharCurrencyInfo> ("Currency");
		(cur.coinsTxt, cur.honorTxt) = (Text (cur.gameObject, "C"), Text (cur.gameObject, "H"));
		Host.Step ();
		Assert.Equal (("Coins : 12,345", "Honor : 0"), (cur.coinsTxt.text, cur.honorTxt.text));
		Player1.addPremiumPoints (1500);
		// The quarter-second run lets the panel pick up the new honor, so the test expects the
		// panel to refresh over time rather than at once.
		Host.Run (0.25f);
		Assert.Equal ("Honor : 1,500", cur.honorTxt.text);
	}

	[Fact]
	public void ExpLevelsUpAcrossLevelsAndStopsAtTheCap ()
	{
		// Deleting this character's saved keys makes the new KnightChr start at level 1 with no
		// exp.
		foreach (var k in new[] { "myLevel", "exp", "MaxPoints", "Stamina", "Chi", "Luck" }) PlayerPrefs.DeleteKey ("KnightChr - " + k);
		var knight = new KnightChr ();
		// 75 exp gives three level-ups, ending at level 4 with a 0.04 ratio and 3 points, one for
		// each level gained.
		knight.AddExp (75);
		Assert.Equal ((4, 0.04f, 3), (knight.getLevel (), knight.getExpRatio (), knight.remainingStats));
		Assert.Equal ("Level Up!\nLevel Up!\nLevel Up!", Toast ());
		// A huge grant stops at level 10 with a full bar, and the 5 exp added afterwards changes
		// nothing; 9 points means one for each level above 1.
		knight.AddExp (999999);
		knight.AddExp (5);
		Assert.Equal ((10, 1f, 9), (knight.getLevel (), knight.getExpRatio (), knight.remainingStats));
	}

	[Fact]
	public void UnlockablesSwitchListsAndShowEachStatus ()
	{
		// Masochist is forced locked so that its row shows the locked status.
		Assert.Single (Player1.perkList, p => p is Masochist).isUnlocked (false);
		var sel = Scene.Add<AchievementSelector> ("Selector");
		sel.title = Scene.Add<tk2dTextMesh> ("Title");
		(sel.skillsList, sel.charsList, sel.boostList) = (new GameObject ("S"), new GameObject ("C"), new GameObject ("B"));
		var checks = new[] { "GeninNinja", "Masochist", "TimeItem" }.Select (n => {
			var u = Scene.Add<AchievementUnlockCheck> (n);
			(u.reference, u.statusSprite) = (Host.NewPrefab (n), On<tk2dSprite> (u.gameObject, "Lamp"));
			(u.titleTxt, u.statusTxt) = (Text (u.gameObject, "T"), Text (u.gameObject, "S"));
			return u;
		}).ToArray ();
		Host.Step ();
		// Shown joins the title with the names of the active lists, so a single string tells which
		// list is open.
		string Shown () { return sel.title.text + string.Concat (new[] { sel.skillsList, sel.charsList, sel.boostList }.Where (g => g.activeSelf).Select (g => " " + g.name)); }
		Assert.Equal ("Unlockable Skills S", Shown ());
		sel.SendMessage ("showUnlockableChars");
		Assert.Equal ("Unlockable Characters C", Shown ());
		sel.SendMessage ("showUnlockableBoosts");
		Assert.Equal ("Unlockable Boosts B", Shown ());
		// Each check row shows its type and name, its status word, and whether its lamp is green;
		// the test expects green only for unlocked entries.
		Assert.Equal (new[] { "Character :\nGenin Ninja Unlocked True", "Skill :\nMasochist Locked False", "Boost :\nTime Intel Unlocked True" },
			checks.Select (u => u.titleTxt.text + " " + u.statusTxt.text + " " + (u.statusSprite.color == Color.green)));
	}
}
