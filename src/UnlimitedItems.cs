/*
 * A perk that sets the game manager's itemUseOverride before the game starts and shows a skill
 * toast.
 */
using UnityEngine;

public class UnlimitedItems : Perks {
	public UnlimitedItems() {
		title = "Merchandiser";
		desc = "Allows unlimited usage of Boosts.";
	}

	public override void onPreGameStart() {
		JMFUtils.gm.itemUseOverride = true;
		Utils.toastAdd("Skills : Merchandiser!");
	}
}
