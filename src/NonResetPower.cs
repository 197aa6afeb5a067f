/*
 * A perk that sets unlocked to 1 on construction. Before the game starts, it sets ignoreReset on
 * the horizontal, vertical, bomb and two special piece definitions of the piece manager, then
 * shows a skill toast.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class NonResetPower : Perks {
	public NonResetPower() {
		title = "Adaptive";
		desc = "All unused power elements remains during a board reset.";
		unlocked = 1;
	}

	public override void onPreGameStart() {
		JMFUtils.gm.pieceManager.GetComponent<HorizontalPiece>().ignoreReset = true;
		JMFUtils.gm.pieceManager.GetComponent<VerticalPiece>().ignoreReset = true;
		JMFUtils.gm.pieceManager.GetComponent<BombPiece>().ignoreReset = true;
		JMFUtils.gm.pieceManager.GetComponent<SpecialFive>().ignoreReset = true;
		JMFUtils.gm.pieceManager.GetComponent<SpecialSix>().ignoreReset = true;
		Utils.toastAdd("Skill : Adaptive!");
	}
}
