/*
 * Defines a playable character: its constructor sets display text and avatar key, and adds a
 * CharStartWithSpecial to hiddenPerks.
 */
using UnityEngine;

public class TobuNinja : Character {
	
	public TobuNinja(){
		title = "Tobu Ninja";
		avatarImage = "charTobuNinja";
		toUnlock = "Win it at the roulette!";
		desc = "Tobus strike before the battle begins.\n\n- Hidden skill: TOBU hidden power\n- Up to 3 skills when max level";
		hiddenPerks.Add(new CharStartWithSpecial());
	}
}
