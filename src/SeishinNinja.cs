/*
 * Defines a playable character: its constructor sets display text and avatar key, and adds a
 * CharReduceOneType to hiddenPerks.
 */
using UnityEngine;

public class SeishinNinja : Character {
	
	public SeishinNinja(){
		title = "Seishin Ninja";
		avatarImage = "charSeishinNinja";
		toUnlock = "Win it at the roulette!";
		desc = "Seishins bend the elements to their will.\n\n- Hidden skill: Seishin Element\n- Up to 3 skills when max level";
		hiddenPerks.Add(new CharReduceOneType());
	}
}
