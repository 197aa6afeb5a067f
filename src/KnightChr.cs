/*
 * A playable character whose constructor sets its display texts and skill limits and adds a
 * ChrExtraLuckPerk to its hidden skills.
 */
using UnityEngine;

public class KnightChr : Character {
	
	public KnightChr(){
		title = "Rounin";
		avatarImage = "charKnight";
		toUnlock = "Defeat the bosses of the last chapter!";
		desc = "A wandering warrior in heavy armor.\n\n- Hidden skill: Rounin Armor\n- Up to 2 skills when max level";
		myPerkLimit = new int[]{0,0,1,1,1,1,1,1,1,1,2};
		hiddenPerks.Add(new ChrExtraLuckPerk());
	}
}
