/*
 * Tests in-app purchases, ads and the Android back key. The purchase manager's testAnswersPaid
 * switch decides whether a purchase succeeds; Buy makes an IAP button for a SKU, sends it
 * executeSKU and runs the host briefly. Ads are checked through log lines captured by Lines. The
 * constructor marks the player unpaid, and Dispose clears the switch and restores the paid status
 * and the selected slot.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Menu;

public class MenuStoreTests : IDisposable
{
	readonly int slot = Player1.chrList.IndexOf (Player1.chr);
	/// <summary>
	/// This is read before the constructor clears it, so Dispose can put back the player's status.
	/// </summary>
	readonly bool paid = Player1.hasPaidForAds ();

	public MenuStoreTests () { Scene.New (); Paid (false); }

	public void Dispose ()
	{
		AndroidInAppPurchaseManager.testAnswersPaid = false;
		Paid (paid);
		Player1.setChar (slot);
	}

	static IAPButton Sku (string sku)
	{
		var go = new GameObject (sku);
		// The object stays inactive while the SKU is set, so the button sees it when it wakes; the
		// run gives it time to fetch product details.
		go.SetActive (false);
		var b = go.AddComponent<IAPButton> ();
		b.SKUName = sku;
		go.SetActive (true);
		Host.Run (0.1f);
		return b;
	}

	static void Buy (string sku) { Sku (sku).SendMessage ("executeSKU"); Host.Run (0.1f); }

	[Fact]
	public void EachPaidProductGrantsWhatItsCaseSays ()
	{
		AndroidInAppPurchaseManager.testAnswersPaid = true;
		Player1.usePremiumPoints (Player1.getPremiumPoints ());
		int honor = 0;
		// Each honor SKU adds its gain to a running total that the test checks; after the first
		// two, for example, 50 + 250 = 300.
		foreach (var (sku, gain) in new[] { ("10", 50), ("50", 250), ("100", 500), ("200", 1000), ("500", 500) }) {
			Buy ("cynhonor_" + sku);
			Assert.Equal (honor += gain, Player1.getPremiumPoints ());
		}
		Player1.setChar (3);
		Buy ("max_level");
		// Slot 3 is below level 10, so the max-level purchase asks for confirmation.
		Assert.Equal (("Are you sure you want to Max Level your Seishin Ninja?", true), (Box (), Player1.chr.getLevel () < 10));
		Answer ("Yes");
		Assert.Equal ((10, "Power Leveled!"), (Player1.chr.getLevel (), Box ("Ok Dialog")));
		Toast ();
		// Buying again at level 10 only shows a toast.
		Buy ("max_level");
		Assert.Equal ("Seishin Ninja is already at Max Level~!", Toast ());

		Buy ("ad_free");
		Assert.True (Player1.hasPaidForAds ());
		Assert.Equal ("Ads are now disabled!", Box ("Ok Dialog"));
		Buy ("ad_free");
		Assert.Equal ("Ads already disabled~", Toast ());
	}

	[Fact]
	public void AnUnpaidPurchaseFailsAndGrantsNothing ()
	{
		int honor = Player1.getPremiumPoints ();
		foreach (var sku in new[] { "cynhonor_10", "ad_free" }) {
			var log = Lines (() => Buy (sku));
			// Each unpaid purchase logs a failure message and grants nothing.
			Assert.Contains (log, l => l.StartsWith ("message: Product Purchase Failed..: "));
		}
		Assert.Equal (honor, Player1.getPremiumPoints ());
		Assert.False (Player1.hasPaidForAds ());
		Assert.Null (Box ("Ok Dialog"));
	}

	[Fact]
	public void TheStoreFailsWithoutProductDetails ()
	{
		// The test expects the product lookup to fail here and the manager to stay uninitialized.
		var log = Lines (() => { Sku ("cynhonor_50"); Host.Run (0.2f); });
		Assert.Contains ("message: Connection Response: Failed to retrieve info.", log);
		Assert.False (IAPCYNPaymentManager.isInited);
	}

	static string[] AllAds ()
	{
		// A fixed seed makes the random ad choices in maybeShowMeAds repeat from run to run.
		UnityEngine.Random.InitState (3);
		return Lines (() => {
			AppLiftAds.StartAppLift ();
			AppLiftAds.showMeAds ();
			for (int i = 0; i < 100; i++) AppLiftAds.maybeShowMeAds ();
			AppLiftAds.quittingAdShow ();
		});
	}

	[Fact]
	public void AdsRunOnAndroidForAPlayerWhoHasNotPaid ()
	{
		var log = AllAds ();
		Assert.Contains ("ad: AppBrain set up", log);
		Assert.Contains ("ad: interstitial", log);
		// Of the 100 maybe-calls, between 1 and 30 show this interstitial.
		Assert.InRange (log.Count (l => l == "ad: interstitial (AdMob)"), 1, 30);
		// The exit ad is the last non-empty line.
		Assert.Equal ("ad: interstitial (exit)", log.Last (l => l != ""));
	}

	[Fact]
	public void NoAdsForAPaidPlayerOrOffAndroid ()
	{
		Paid (true);
		Assert.DoesNotContain (AllAds (), l => l.StartsWith ("ad:"));
		Paid (false);
		// Off Android, no ad lines are logged either.
		Host.platform = RuntimePlatform.WindowsPlayer;
		Assert.DoesNotContain (AllAds (), l => l.StartsWith ("ad:"));
	}

	[Fact]
	public void TheBackKeyOnAndroidOpensOneQuitBoxAndYesQuits ()
	{
		AppLiftAds.StartAppLift ();
		Scene.Add<MenuController> ("Menu");
		Host.Step ();
		// Escape held on Windows does nothing; on Android it opens the quit box.
		Host.heldKeys.Add (KeyCode.Escape);
		Host.platform = RuntimePlatform.WindowsPlayer;
		Host.Step ();
		Assert.Null (Box ());
		Host.platform = RuntimePlatform.Android;
		Host.Step ();
		var box = Utils.confirmDialogBox;
		Assert.Equal ("Quit?", Box ());
		Host.Run (0.5f);
		// Half a second more with the key held keeps the same box instead of opening a second one.
		Assert.True (box && box == Utils.confirmDialogBox);
		Host.heldKeys.Clear ();
		// For an unpaid player, Yes shows the exit ad and does not quit.
		var unpaid = Lines (() => Answer ("Yes"));
		Assert.Contains ("ad: interstitial (exit)", unpaid);
		Assert.DoesNotContain ("application: quit", unpaid);
		Assert.Null (Box ());
		// A player who paid gets no exit ad: Yes quits.
		Paid (true);
		Host.heldKeys.Add (KeyCode.Escape);
		Host.Step ();
		Host.heldKeys.Clear ();
		var quit = Lines (() => Answer ("Yes"));
		Assert.Contains ("application: quit", quit);
		Assert.DoesNotContain ("ad: interstitial (exit)", quit);
	}
}
