/*
 * Defines a playable character: its constructor sets display text and avatar key, and replaces
 * expRequirements with its own ten-entry table.
 */
using UnityEngine;

public class TatsujinNinja : Character {
	
	public TatsujinNinja(){
		title = "Tatsujin Ninja";
		avatarImage = "charTatsujinNinja";
		toUnlock = "Master every chapter!";
		desc = "Tatsujins are the clan's masters.\n\n- Up to 3 skills when max level\n- Levels up slowest";
		expRequirements = new int[]{0,50,100,150,200,300,400,500,600,800};
	}
}
