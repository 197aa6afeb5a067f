/*
 * A playable character whose constructor sets its display texts, its experience thresholds and how
 * many skills it may hold.
 */
using UnityEngine;

public class JouninNinja : Character {
	
	public JouninNinja(){
		title = "Jounin Ninja";
		avatarImage = "charJouninNinja";
		toUnlock = "Clear the battles of a later chapter!";
		desc = "Jounins lead the clan's missions.\n\n- Up to 2 skills when max level\n- Levels up slower than Chunin Ninja";
		expRequirements = new int[]{0,40,70,100,130,160,190,220,250,300};
		// The final entry, 2, matches the two skills at max level that the description promises.
		myPerkLimit = new int[]{0,0,1,1,1,1,1,1,1,1,2};
	}
}
