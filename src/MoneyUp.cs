/*
 * Perk that doubles the level rewards' total money when rewards are computed, then announces it.
 */
using UnityEngine;

public class MoneyUp : Perks {
	public MoneyUp() {
		title = "Looter";
		desc = "Money gain in mission battles x2";
		unlocked = 1;
	}
	
	public override void onLevelRewards() {
		LevelRewards lr = JMFUtils.gm.gameObject.GetComponent<LevelRewards>();
		lr.totalMoney *= 2;
		Utils.toastAdd("Skill : Looter!");
	}
}
