/*
 * Perk that adds one life at battle start, only when JMFUtils.cgm is set; otherwise it does
 * nothing and shows no toast.
 */
using UnityEngine;

public class ExtraLife : Perks {
	public ExtraLife() {
		title = "Survivalist";
		desc = "1 extra live in survival mode.";
		unlocked = 1;
	}
	
	public override void onGameStart() {
		if(JMFUtils.cgm != null) {
			JMFUtils.cgm.lives += 1;
			Utils.toastAdd("Skill : Survivalist!");
		}
	}
}
