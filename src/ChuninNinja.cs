/*
 * A character type whose constructor replaces the base text, model and level tables after the base
 * constructor has already loaded its saved data.
 */
using UnityEngine;

public class ChuninNinja : Character {
	
	public ChuninNinja(){
		// Save keys are built from ToString(), not title, so renaming here leaves saved progress
		// untouched.
		title = "Chunin Ninja";
		avatarImage = "charChuninNinja";
		toUnlock = "Master the Learning Dojo!";
		desc = "Chunins are experienced ninjas with various skills.\n\n- Up to 2 skills when max level\n- Levels up slower than Genin Ninja";
		model = Resources.Load("models/Genin Ninja Blue") as GameObject;
		// Indexed by the current level: level 1 needs 30 exp to reach level 2, where the base
		// table needs 1.
		expRequirements = new int[]{0,30,50,70,90,110,130,150,175,200};
		// A second perk slot opens only at level 10.
		myPerkLimit = new int[]{0,0,1,1,1,1,1,1,1,1,2};
	}
}
