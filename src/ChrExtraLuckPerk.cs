/*
 * Perk that adds 25 to the shared luck modifier before the battle, which the description presents
 * as a dodge chance.
 */
using UnityEngine;

public class ChrExtraLuckPerk : Perks {
	public ChrExtraLuckPerk() {
		title = "Rounin Armor";
		desc = "Extra 25% chance of avoiding enemy attacks.";
	}
	
	public override void onPreGameStart() {
		JMFRelay.luckModifierNum += 25;
		Utils.toastAdd("Skill : Rounin Armor!");
	}
}
