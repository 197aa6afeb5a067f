/*
 * Perk that multiplies the level rewards' total experience by 4 when rewards are computed, then
 * announces it.
 */
using UnityEngine;

public class ExpUp : Perks {
	public ExpUp() {
		title = "Quick Learner";
		desc = "Exp gain in mission battles x4";
		unlocked = 1;
	}
	
	public override void onLevelRewards() {
		LevelRewards lr = JMFUtils.gm.gameObject.GetComponent<LevelRewards>();
		lr.totalExp *= 4;
		Utils.toastAdd("Skill : Quick Learner!");
	}
}
