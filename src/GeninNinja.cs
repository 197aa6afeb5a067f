using UnityEngine;

public class GeninNinja : Character {
	
	public GeninNinja(){
		title = "Genin Ninja";
		avatarImage = "charGeninNinja";
		toUnlock = "Available from the start.";
		desc = "Genins are young ninjas learning the ways of the clan.\n\n- Up to 3 skills when max level\n- Levels up fast";
	}
	
	// The starting character is unlocked for every player.
	protected override int loadLockStatus(){
		return 1;
	}
}
