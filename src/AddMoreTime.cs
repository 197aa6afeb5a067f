/*
 * Perk that, before the battle starts, adds 5 to allowedMoves and 20 seconds to TimeGiven, then
 * shows a toast.
 */
using UnityEngine;

public class AddMoreTime : Perks {
	public AddMoreTime() {
		title = "Sneaky Entry";
		desc = "Adds more time to mission battles.\n(extra 20 secs / 5 moves)";
	}
	
	public override void onPreGameStart() {
		JMFUtils.wc.allowedMoves += 5;
		JMFUtils.wc.TimeGiven += 20.0f;
		Utils.toastAdd("Skill : Sneaky Entry!");
	}
}
