/*
 * Tests the boost and skill loadout lists and the boost viewer's buying. Lists builds the
 * controller, two scrollable areas with content containers, the limit and name texts and a row
 * prefab; the wire callback hands these to the controller, and one step fills the lists. Rows are
 * found by their Title label, and pressing a row's button moves it between the add list and the
 * delete list. Dispose unassigns every boost and skill of the first character and restores the
 * selected slot; the constructor calls it too, so each test starts with an empty loadout.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Menu;

public class MenuShopTests : IDisposable
{
	readonly int slot = Player1.chrList.IndexOf (Player1.chr);
	/// <summary>
	/// This is the first character, the one the constructor selects.
	/// </summary>
	readonly Character genin = Player1.chrList[0];
	tk2dUIScrollableArea add, del;
	tk2dTextMesh limit, name;

	public MenuShopTests () { Scene.New (); Dispose (); Player1.setChar (0); }

	public void Dispose ()
	{
		// The loops iterate copies because unassigning an entry changes the assigned lists.
		foreach (var i in genin.itemsAssigned.ToArray ()) genin.designThisItem (i);
		foreach (var p in genin.perksAssigned.ToArray ()) genin.designThisPerk (p);
		Player1.setChar (slot);
	}

	void Lists<T> (string button, Type script, Action<T, tk2dUILayout> wire) where T : Component
	{
		var list = Scene.Add<T> ("Lists");
		(add, del) = (Scene.Add<tk2dUIScrollableArea> ("Add"), Scene.Add<tk2dUIScrollableArea> ("Del"));
		foreach (var a in new[] { add, del }) On<tk2dUILayoutContainer> (a.gameObject, "Content");
		(limit, name) = (Scene.Add<tk2dTextMesh> ("Limit"), Scene.Add<tk2dTextMesh> ("Name"));
		wire (list, RowPrefab (button, script));
		Host.Step ();
		// The panel is closed and opened again once: each button still acts once a click.
		foreach (var a in new[] { add, del }) { a.gameObject.SetActive (false); a.gameObject.SetActive (true); }
	}

	void Boosts ()
	{
		// The callback hands the row prefab, both areas and both texts to the item controller.
		Lists<ItemScrollController> ("ItemButton", typeof (ItemButton), (s, row) =>
			(s.itemPrefab, s.autoScrollableAreaAdd, s.autoScrollableAreaDel, s.itemLimitText, s.ChrText) = (row, add, del, limit, name));
	}

	static string Titles (tk2dUIScrollableArea a) { return string.Join (",", Rows (a).Select (r => Label (r, "Title")).OrderBy (t => t)); }

	/// <summary>
	/// Titles are sorted so that list order does not affect the checks.
	/// </summary>
	static string Titles (System.Collections.IEnumerable list) { return string.Join (",", list.Cast<BaseUnlockable> ().Select (x => x.title).OrderBy (t => t)); }

	tk2dUILayout Row (string title) { return Rows (add).First (r => Label (r, "Title") == title); }

	[Fact]
	public void TheBoostLoadoutSelectsUpToCapacity ()
	{
		Boosts ();
		Assert.Equal (("Genin Ninja", "Boosts Selected ( 0 of 3 )", Titles (genin.items)), (name.text, limit.text, Titles (add)));
		// The fourth press goes past the cap of 3 and is refused with a toast; pressing row 0 each
		// time works because assigned rows leave the add list.
		for (int i = 0; i < 4; i++) Press (Rows (add)[0], "ItemButton");
		Assert.Equal ("Max boost selected...", Toast ());
		Assert.Equal (("Boosts Selected ( 3 of 3 )", Titles (genin.itemsAssigned)), (limit.text, Titles (del)));
		// Assigned rows label their button "X".
		Assert.All (Rows (del), r => Assert.Equal ("X", Label (r, "ItemButton")));
		Press (Rows (del)[0], "ItemButton");
		Assert.Equal (("Boosts Selected ( 2 of 3 )", Titles (genin.items)), (limit.text, Titles (add)));
		// Rebuilding on a fresh scene shows that the lists follow the saved assignments.
		Scene.New ();
		Boosts ();
		Assert.Equal ((Titles (genin.itemsAssigned), Titles (genin.items)), (Titles (del), Titles (add)));
	}

	ItemViewer Viewer (string title)
	{
		Boosts ();
		var go = new GameObject ("Viewer");
		// The object stays inactive while it is wired, so the viewer wakes with its fields already
		// set; scale zero lets the test see it grow to 1 when shown.
		go.SetActive (false);
		go.transform.localScale = Vector3.zero;
		var v = go.AddComponent<ItemViewer> ();
		tk2dTextMesh T (string n) => Text (go, n);
		(v.title, v.desc, v.qty, v.buyCoins, v.buyHonor) = (T ("T"), T ("D"), T ("Q"), T ("C"), T ("H"));
		(v.image, v.safetyLock) = (On<tk2dSprite> (go, "I"), On<tk2dUIToggleControl> (go, "Lock"));
		go.SetActive (true);
		foreach (var n in new[] { "BuyCoins", "BuyHonor" }) {
			var b = Scene.Add<tk2dUIItem> (n).gameObject.AddComponent<ItemBuyButton> ();
			(b.safetyLock, b.isUsingHonor) = (v.safetyLock, n == "BuyHonor");
		}
		// The info button sets the item in view, and the 0.3-second run lets the viewer fill in
		// and open.
		Press (Row (title), "InfoButton");
		Host.Run (0.3f);
		return v;
	}

	[Fact]
	public void TheViewerBuysABoostWithCoinsOrHonorAndUpdatesBothQuantities ()
	{
		var v = Viewer ("Time Intel");
		var item = Assert.IsType<TimeItem> (JMFItem.inView);
		int q = item.quantity;
		Assert.Equal (("Time Intel", item.desc, "Qty : " + q, item.spriteName), (v.title.text, v.desc.text, v.qty.text, v.image.spriteName));
		// The coin price is 1,000, the honor price is 2, and the safety lock starts on.
		Assert.Equal (("( 1,000 Coins )", "( 2 Honor )", true), (v.buyCoins.text, v.buyHonor.text, v.safetyLock.IsOn));
		Assert.True (v.transform.localScale == Vector3.one);

		Player1.addMoney (1000);
		// This leaves exactly 1000 coins, so the purchase ends at 0.
		Player1.useMoney (Player1.getMoney () - 1000);
		Scene.Click ("BuyCoins");
		Assert.Equal ("Buy Time Intel for 1,000 coins?", Box ());
		Answer ("Yes");
		Assert.Equal ((0, q + 1, "Time Intel bought!"), (Player1.getMoney (), item.quantity, Toast ()));
		Assert.Equal (("Qty : " + (q + 1), "Qty : " + (q + 1)), (Label (Row ("Time Intel"), "Quantity"), v.qty.text));

		// With the safety lock off, the honor purchase goes through with no confirm box.
		v.safetyLock.IsOn = false;
		Player1.usePremiumPoints (Player1.getPremiumPoints () - 2);
		Scene.Click ("BuyHonor");
		Assert.Equal ((0, q + 2, "Qty : " + (q + 2), null), (Player1.getPremiumPoints (), item.quantity, v.qty.text, Box ()));
	}

	[Fact]
	public void BuyingIsRefusedShortOfCoinsOrHonorOrAtTheLimit ()
	{
		var v = Viewer ("Sneaky Hands");
		var item = JMFItem.inView;
		int q = item.quantity;
		// 49 coins and 0 honor are both short, so each purchase shows an OK dialog and changes
		// nothing.
		Player1.useMoney (Player1.getMoney () - 49);
		Player1.usePremiumPoints (Player1.getPremiumPoints ());
		Scene.Click ("BuyCoins");
		Assert.Equal ("Not enough coins!", Box ("Ok Dialog"));
		Scene.Click ("BuyHonor");
		Assert.Equal ("Not enough honor!", Box ("Ok Dialog"));
		Assert.Equal ((49, q), (Player1.getMoney (), item.quantity));
		// The test treats 20 as the limit: the purchase is refused with a toast and the coins are
		// kept.
		item.quantity = 20;
		Player1.addMoney (1000);
		v.safetyLock.IsOn = false;
		Scene.Click ("BuyCoins");
		Assert.Equal (("Max Reached...", 1049, 20), (Toast (), Player1.getMoney (), item.quantity));
		// The starting quantity is put back for later tests.
		item.quantity = q;
	}

	[Fact]
	public void TheSkillLoadoutAssignsUpToTheLevelsSlots ()
	{
		// The exp is added before the capacity is read, and Toast clears the level-up toast so the
		// later check sees only the refusal.
		genin.AddExp (100);
		Toast ();
		genin.assignThisPerk (genin.perks[0]);
		int cap = genin.perkCapacity;
		Lists<PerkScrollController> ("PerkButton", typeof (PerkButton), (s, row) =>
			(s.perkPrefab, s.autoScrollableAreaAdd, s.autoScrollableAreaDel, s.perkLimitText, s.ChrText) = (row, add, del, limit, name));
		Assert.Equal (("Genin Ninja", "Assigned Skills ( 1 of " + cap + " )"), (name.text, limit.text));
		Assert.Equal ((Titles (genin.perks), Titles (genin.perksAssigned)), (Titles (add), Titles (del)));
		// One skill is already assigned, so cap - 1 presses fill the slots and the last press is
		// refused.
		for (int i = 0; i < cap; i++) Press (Rows (add)[0], "PerkButton");
		Assert.Equal ("No skill slot available...", Toast ());
		Assert.Equal (("Assigned Skills ( " + cap + " of " + cap + " )", Titles (genin.perksAssigned)), (limit.text, Titles (del)));
		Press (Rows (del)[0], "PerkButton");
		Assert.Equal (("Assigned Skills ( " + (cap - 1) + " of " + cap + " )", Titles (genin.perks)), (limit.text, Titles (add)));
	}
}
