/*
 * Perk that, before the battle, multiplies the normal piece's scorePerCube by 5 on the piece
 * manager's component.
 */
using UnityEngine;

public class BasicMasteryPerk : Perks {
	public BasicMasteryPerk() {
		title = "Basic Instincts";
		desc = "Basic Match-3 (and only match-3) score x5.";
	}
	
	public override void onPreGameStart() {
		JMFUtils.gm.pieceManager.GetComponent<NormalPiece>().scorePerCube *= 5;
		Utils.toastAdd("Skill : Basic Instincts!");
	}
}
