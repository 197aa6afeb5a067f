/*
 * Perk that pays 2 coins when an enemy attack is reported, then ignores further attacks for about
 * two seconds by using a cooldown coroutine.
 */
using System.Collections;
using UnityEngine;

public class Masochist : Perks {
	bool coolingDown = false;
	public Masochist() {
		title = "Masochist";
		desc = "Gains 2 coins for every attack recieved by Ninjas and Bosses.";
	}

	// The cooldown runs on the battle's GameManager and ends with its scene.
	public override void onGameStart() {
		// Clears a cooldown that could have been left set when the previous battle's scene ended
		// mid-coroutine.
		coolingDown = false;
	}
	
	public override void onEnemyAttack(Board atkOrigin, int x, int y) {
		if(coolingDown == true) return;
		Player1.addMoney(2);
		Utils.toastAdd("Skill : Mashochist!");
		// Attacks arriving during the 2.01 second window earn nothing.
		JMFUtils.gm.StartCoroutine(coolDownPeriod());
	}
	
	private IEnumerator coolDownPeriod() {
		coolingDown = true;
		yield return new WaitForSeconds(2.01f);
		coolingDown = false;
	}
}
