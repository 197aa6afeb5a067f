/*
 * A perk that rewards long combos when they end. A combo above 10 converts one random normal piece
 * into a SpecialFive. A combo of 5 to 10 converts one into a vertical, horizontal or bomb piece
 * picked at random, and shorter combos give nothing.
 */
using System;
using UnityEngine;

public class SpecialCombo : Perks {
	private GameManager gm {
		get {
			return JMFUtils.gm;
		}
	}

	public SpecialCombo() {
		title = "Hidden Weapons";
		desc = "Gives special blocks on high combos.";
	}

	public override void onComboEnd() {
		if (JMFUtils.gm.currentCombo > 10) {
			giveSpecialPiece(gm.pieceManager.GetComponent<SpecialFive>());
		} else if (JMFUtils.gm.currentCombo > 4) {
			switch (UnityEngine.Random.Range(0, 3)) {
			case 0:
				giveSpecialPiece(gm.pieceManager.GetComponent<VerticalPiece>());
				break;
			case 1:
				giveSpecialPiece(gm.pieceManager.GetComponent<HorizontalPiece>());
				break;
			case 2:
				giveSpecialPiece(gm.pieceManager.GetComponent<BombPiece>());
				break;
			}
		}
	}

	private void giveSpecialPiece(PieceDefinition type) {
		// Tries up to 999 random cells and converts, animates and announces the first filled cell
		// holding a NormalPiece; if none is hit, nothing is given.
		for (int count = 0; count < 999; count++) {
			int genXPos = UnityEngine.Random.Range(0, gm.boardWidth);
			int genYPos = UnityEngine.Random.Range(0, gm.boardHeight);

			if (gm.board[genXPos, genYPos].isFilled) {
				if (gm.board[genXPos, genYPos].piece.pd is NormalPiece) {
					if(type is SpecialFive){
						gm.board[genXPos, genYPos].convertToSpecial(type, 0);
					}else{
						gm.board[genXPos, genYPos].convertToSpecial(type);
					}
					gm.animScript.doAnim(animType.CONVERTSPEC, genXPos, genYPos);
					gm.audioScript.convertingSpecialFx.play();
					Utils.toastAdd("Skills : Hidden Weapon!");
					JMFUtils.gm.notifyBoardHasChanged();
					break;
				}
			}
		}
	}
}
