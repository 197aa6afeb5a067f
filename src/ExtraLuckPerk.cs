/*
 * Perk that adds 15 to the shared luck modifier before the battle, then shows a toast.
 */
using UnityEngine;

public class ExtraLuckPerk : Perks {
	public ExtraLuckPerk() {
		title = "Lucky Charm";
		desc = "Extra 15% chance of avoiding enemy attacks.";
	}
	
	public override void onPreGameStart() {
		JMFRelay.luckModifierNum += 15;
		Utils.toastAdd("Skill : Lucky Charm ~ ");
	}
}
