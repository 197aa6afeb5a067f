/*
 * Perk that, before the battle, lets the player move without waiting for the board to settle and
 * sets overridePlayerMoveCombo.
 */
using UnityEngine;

public class MoveWithoutWait : Perks {
	public MoveWithoutWait() {
		title = "Quick Reaction";
		desc = "Allows to make the next move instantly.\n(combo chain continues)";
		unlocked = 1;
	}
	
	public override void onPreGameStart() {
		JMFUtils.gm.moveOnlyAfterSettle = false;
		JMFUtils.gm.overridePlayerMoveCombo = true;
		Utils.toastAdd("Skill : Quick Reaction!");
	}
}
