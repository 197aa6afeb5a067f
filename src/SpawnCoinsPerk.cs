/*
 * A perk that, at game start, sets the coin piece definition's chance to 1 and shows a skill
 * toast.
 */
using UnityEngine;

public class SpawnCoinsPerk : Perks {
	public SpawnCoinsPerk() {
		title = "Treasure Hunter";
		desc = "small chance to find a coin pot in battle.\n(Click the pot to get coins!)";
	}

	public override void onGameStart() {
		GameManager gmRef = JMFUtils.gm;
		gmRef.pieceManager.GetComponent<CoinPiece>().chance = 1;
		Utils.toastAdd("Skill : Treasure Hunter!");
	}
}
