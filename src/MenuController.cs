/*
 * Stores level progress in ObscuredPrefs under keys built from the level name. It also unlocks the
 * listed levels and named unlockables. On Android it opens a quit confirmation when Escape is
 * held. LevelManager is static, so its state is shared across scenes, while MenuController only
 * polls input each frame.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public static class LevelManager
{
	public const string errorScene = "Menu - Main";
	public static string currentLevel = "Menu - Main";
	public static string currentChapter = "Menu - Main";
	
	public static string[] levelToUnlock = new string[] {};
	
	/// <summary>
	/// The key is the level name plus " - Hi Score", and getHiScore returns 0 when no score has
	/// been stored.
	/// </summary>
	public static void setHiScore (string levelName, int score)
	{
		ObscuredPrefs.SetInt (levelName + " - Hi Score", score);
	}
	
	public static int getHiScore (string levelName)
	{
		return ObscuredPrefs.GetInt (levelName + " - Hi Score", 0);
	}

	public static void setStarProgress (string levelName, int progress)
	{
		ObscuredPrefs.SetInt (levelName + " - Level Progress", progress);
	}
	
	public static int getStarProgress (string levelName)
	{
		return ObscuredPrefs.GetInt (levelName + " - Level Progress", 0);
	}
	
	/// <summary>
	/// A progress of 0 marks a locked level, so only locked entries in levelToUnlock are raised to
	/// 1 and levels with stars keep their value.
	/// </summary>
	public static void unlockTheNextLevel ()
	{
		foreach (string levelName in levelToUnlock) {
			if (getStarProgress (levelName) == 0) {
				setStarProgress (levelName, 1);
			}
		}
	}
	
	public static void quitApplication ()
	{
		AppLiftAds.quittingAdShow ();
	}

	/// <summary>
	/// Each unlockable is matched by name against characters, then items, then perks. The first
	/// match stops the search, and an entry that is already unlocked gets no toast.
	/// </summary>
	public static void performUnlocks (Object[] unlockables)
	{
		// Handle Characters
		// Handle Items
		// Handle Perks

		foreach (var item in unlockables) {
			var handled = false;
			foreach (var c in Player1.chrList) {
				if (c.ToString ().Equals (item.name)) {
					if (!c.isUnlocked ()) {c.isUnlocked (true); Utils.toastAdd (c.title + " unlocked!");}
					handled = true;
					break;
				}
			}
			
			if (!handled) {
				foreach (var it in Player1.itemList) {
					if (it.ToString ().Equals (item.name)) {
						if (!it.isUnlocked ()) {it.isUnlocked (true); Utils.toastAdd (it.title + " unlocked!");}
						handled = true;
						break;
					}
				}
			}
			
			if (!handled) {
				foreach (var p in Player1.perkList) {
					if (p.ToString ().Equals (item.name)) {
						if (!p.isUnlocked ()) {p.isUnlocked (true); Utils.toastAdd (p.title + " unlocked!");}
						handled = true;
						break;
					}
				}
			}
		}

	}

}

public class MenuController : MonoBehaviour
{
	void Start ()
	{
	}


	
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android) {

			if (Input.GetKey (KeyCode.Escape)) {

				// The null check keeps a held Escape key from rebuilding the box on every frame
				// while it is open.
				if (Utils.confirmDialogBox == null) {
					Utils.confirmThis (LevelManager.quitApplication, "Quit?");
					return;
				}
			}
		}
	}

	
}
