/*
 * Holds the player's persistent state in static fields: money, premium points, the paid flag,
 * audio switches, the full item, perk and character lists, the selected character and high scores.
 * Money and premium points are clamped at 999999 when added and written to ObscuredPrefs on every
 * change. The roulette draws a coin, honor or unlock reward.
 */
using System.CodeDom;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public static class Player1 {
	/// <summary>
	/// Currency and the paid flag use ObscuredInt and ObscuredPrefs, while the audio switches use
	/// plain PlayerPrefs and default to 1, meaning on.
	/// </summary>
	private static ObscuredInt money = ObscuredPrefs.GetInt("money", 0);
	private static ObscuredInt premiumPoints = ObscuredPrefs.GetInt("premiumPoints", 0);
	private static ObscuredInt isPaidUser = ObscuredPrefs.GetInt("IsPayedUser", 0);
	private static int audioFX = PlayerPrefs.GetInt("audioFX", 1);
	private static int audioBGM = PlayerPrefs.GetInt("audioBGM", 1);

	public static List<Items> itemList = buildItemList();
	public static List<Perks> perkList = buildPerkList();
	public static List<Character> chrList = buildCharList();
	/// <summary>
	/// Static initializers run in declaration order, so chrList is already built when initChar
	/// indexes it here.
	/// </summary>
	public static Character chr = initChar(); //Always put the line below this if you are editing or adding initiation process
	//Value of the custom game difficulty
	public static ObscuredInt customGameDifficulty = 1;
	/// <summary>
	/// Each treasure and boss rank high score loads as 0 when its key was never saved.
	/// </summary>
	public static ObscuredInt RankCTreasureHi = loadHiScore("TreasureRankC");
	public static ObscuredInt RankBTreasureHi = loadHiScore("TreasureRankB");
	public static ObscuredInt RankATreasureHi = loadHiScore("TreasureRankA");
	public static ObscuredInt RankCBossHi = loadHiScore("BossRankC");
	public static ObscuredInt RankBBossHi = loadHiScore("BossRankB");
	public static ObscuredInt RankABossHi = loadHiScore("BossRankA");

	//Single call as a concat of assigned perks and hidden perks
	public static List<Perks> activePerks {
		// Builds a new list on every read, with assigned perks first and hidden perks after, so
		// changing the result leaves the character's own lists untouched.
		get {
			List<Perks> allPerks = new List<Perks>();
			allPerks.AddRange(chr.perksAssigned);
			allPerks.AddRange(chr.hiddenPerks);
			return allPerks;
		}
	}

	public static bool resistedAttack {
		get {
			return chr.applyLuck();
		}
	}

	private static Character initChar() {
		AppLiftAds.StartAppLift();
		// The saved slot is used as an index into chrList, with 0 when none is saved.
		return chrList[ObscuredPrefs.GetInt("Selected Character", 0)];
	}

	/// <summary>
	/// Replaces the current character and saves its slot, so initChar selects it when the statics
	/// next initialize.
	/// </summary>
	public static void setChar(int charSlot) {
		chr = chrList[charSlot];
		ObscuredPrefs.SetInt("Selected Character", charSlot);
	}
	//Whenever a new character options are called like the perks and items, this function gets called
	public static void reloadChrAddOns() {
		// Clears and reloads perks and items for every character in chrList, not only the selected
		// one.
		foreach (Character c in chrList) {
			c.perks.Clear();
			c.perksAssigned.Clear();
			c.items.Clear();
			c.itemsAssigned.Clear();
			c.loadPerks();
			c.loadItems();
		}
	}

	/// <summary>
	/// The order here defines the slot numbers used by setChar and the saved "Selected Character"
	/// value; reordering changes which character a saved slot selects.
	/// </summary>
	private static List<Character> buildCharList() {
		List<Character> list = new List<Character>();
		list.Add(new GeninNinja());
		list.Add(new ChuninNinja());
		list.Add(new JouninNinja());
		list.Add(new SeishinNinja());
		list.Add(new TobuNinja());
		list.Add(new TatsujinNinja());
		list.Add(new KnightChr());
		return list;
	}

	private static List<Items> buildItemList() {
		List<Items> list = new List<Items>();
		list.Add(new LevelSkipItem());
		list.Add(new CollectOneItem());
		list.Add(new TimeItem());
		list.Add(new ArrowHItem());
		list.Add(new ArrowHItemPlus());
		list.Add(new ArrowVItem());
		list.Add(new ArrowVItemPlus());
		list.Add(new XBombItem());
		list.Add(new XBombItemPlus());
		list.Add(new RainbowItem());
		list.Add(new RainbowItemPlus());
		list.Add(new KillNinjaItem());
		list.Add(new ResetBoardItem());
		return list;
	}

	private static List<Perks> buildPerkList() {
		List<Perks> list = new List<Perks>();
		list.Add(new ExpUp());
		list.Add(new MoneyUp());
		list.Add(new MoveWithoutWait());
		list.Add(new NonResetPower());
		list.Add(new UnlimitedItems());
		list.Add(new StartWithSpecial());
		list.Add(new AddMoreTime());
		list.Add(new SpecialCombo());
		list.Add(new MovesCreateSpecial());
		list.Add(new ExtraLife());
		list.Add(new Masochist());
		list.Add(new NoGeishasPerk());
		list.Add(new ExtraLuckPerk());
		list.Add(new ReduceOneType());
		list.Add(new SpawnCoinsPerk());
		list.Add(new BasicMasteryPerk());
		return list;
	}

	public static int getMoney() {
		return money;
	}

	public static int getPremiumPoints() {
		return premiumPoints;
	}

	public static void addMoney(int value) {
		money = money + value;
		// Example: 999000 plus 5000 gives 1004000, which is capped to 999999 before saving.
		if (money > 999999) {
			money = 999999;
		}
		ObscuredPrefs.SetInt("money", money);
	}

	public static void addPremiumPoints(int value) {
		premiumPoints = premiumPoints + value;
		if (premiumPoints > 999999) {
			premiumPoints = 999999;
		}
		ObscuredPrefs.SetInt("premiumPoints", premiumPoints);
	}

	public static void useMoney(int value) {
		money = money - value;
		ObscuredPrefs.SetInt("money", money);
	}

	public static void usePremiumPoints(int value) {
		premiumPoints = premiumPoints - value;
		ObscuredPrefs.SetInt("premiumPoints", premiumPoints);
	}

	public static void moneyError() {
		Utils.toast("You are too poor...");
	}

	public static void premiumPointsError() {
		Utils.toast("Not honorable enough...");
	}

	public static bool hasPaidForAds() {
		if (isPaidUser == 1) {
			return true;
		}
		return false;
	}

	public static void disableAds() {
		isPaidUser = 1;
		ObscuredPrefs.SetInt("IsPayedUser", 1);
	}

	public static void setBGMValue(bool isEnabled) {
		if (isEnabled) {
			audioBGM = 1;
			PlayerPrefs.SetInt("audioBGM", 1);
		} else {
			audioBGM = 0;
			PlayerPrefs.SetInt("audioBGM", 0);
		}
	}

	public static void setFXValue(bool isEnabled) {
		if (isEnabled) {
			audioFX = 1;
			PlayerPrefs.SetInt("audioFX", 1);
		} else {
			audioFX = 0;
			PlayerPrefs.SetInt("audioFX", 0);
		}
	}

	public static bool getBGMValue() {
		if (audioBGM == 1) {
			return true;
		} else {
			return false;
		}
	}

	public static bool getFXValue() {
		if (audioFX == 1) {
			return true;
		} else {
			return false;
		}
	}
	//This is done so that the class instance will be transparent and can be created so easily
	public static bool unlockChr(string className) {
		// Returns true only when a character whose ToString equals className was locked and is now
		// unlocked; a name that is already unlocked or unknown returns false.
		foreach (Character c in chrList) {
			if (c.ToString().Equals(className)) {
				if (!c.isUnlocked()) {
					c.isUnlocked(true);
					return true;
				} else {
					return false;
				}
			}
		}
		return false;
	}

	public static void saveScrollPosition(string levelName, float value) {
		// The key is the level name plus " - scrollPos"; a key that was never saved loads as 0.
		PlayerPrefs.SetFloat(levelName+" - scrollPos", value);
	}

	public static float loadScrollPosition(string levelName) {
		return PlayerPrefs.GetFloat(levelName+" - scrollPos");
	}

	public static void roulette() {
		// The pool holds two coin entries and one honor entry, plus one unlock entry while a
		// special unlockable remains, so coins win 2 in 3, or 2 in 4.
		List<System.Action> resultPool = new List<System.Action>();
		resultPool.Add(jackpotCoin);
		resultPool.Add(jackpotCoin);
		resultPool.Add(jackpotHonor);
		if (specialUnlockables(true)) {
			resultPool.Add(jackpotUnlock);
		}

		resultPool[Random.Range(0, resultPool.Count)].Invoke();
	}

	public static void jackpotCoin() {
		addMoney(20000);
		Utils.toastAdd("Roulette : won 20,000 coins!");
	}

	public static void jackpotHonor() {
		addPremiumPoints(25);
		Utils.toastAdd("Roulette : gain 25 honor!");
	}

	public static void jackpotUnlock() {
		specialUnlockables(false);
	}

	/// <summary>
	/// With searchOnly, returns true at the first locked Masochist, TobuNinja or SeishinNinja.
	/// Otherwise it gathers all of those still locked, unlocks one picked at random with a toast,
	/// and returns false.
	/// </summary>
	public static bool specialUnlockables(bool searchOnly) {
		List<BaseUnlockable> itemResultPool = new List<BaseUnlockable>();
		foreach (Perks p in perkList) {
			if (p is Masochist && p.isUnlocked() == false) {
				if (searchOnly) {
					return true;
				} else {
					itemResultPool.Add(p);
				}
			}
		}
		foreach (Character c in chrList) {
			if (c is TobuNinja || c is SeishinNinja) {
				if (c.isUnlocked() == false) {
					if (searchOnly) {
						return true;
					} else {
						itemResultPool.Add(c);
					}
				}
			}
		}

		if(itemResultPool.Count > 0){
			int selectedAddOn = Random.Range(0, itemResultPool.Count);
			itemResultPool[selectedAddOn].isUnlocked(true);
			Utils.toastAdd("Roulette : "+itemResultPool[selectedAddOn].title+" unlocked!");
		}
		return false;
	}
	//Saves the score of the accumulated player for the current level-mode
	public static void saveHiScore(string rankName, int value) {
		ObscuredPrefs.SetInt(rankName, value);
	}
	//Loads the score of the accumulated player for the current level-mode
	public static int loadHiScore(string rankName) {
		return ObscuredPrefs.GetInt(rankName, 0);
	}
}
