/*
 * A perk that, at game start, makes five attempts to turn a random normal piece into a vertical,
 * horizontal or bomb piece. Each attempt picks the piece type uniformly from the three.
 */
using System;
using UnityEngine;

public class StartWithSpecial : Perks {
	public StartWithSpecial() {
		title = "Well Prepared";
		desc = "Starts the battle with up to five randomly placed power.";
	}

	public override void onGameStart() {
		GameManager gmRef = JMFUtils.gm;
		int genXPos = 0;
		int genYPos = 0;
		int count = 0;
		for (int giveSpecCount = 0; giveSpecCount < 5; giveSpecCount++) {
			//on the off chance we cant find a valid specific location, just leave
			count = 0;
			// Each attempt samples up to 999 cells and converts the first filled NormalPiece cell,
			// so an attempt that finds none places nothing and fewer than five may appear.
			while (count < 999) {
				genXPos = UnityEngine.Random.Range(0, gmRef.boardWidth);
				genYPos = UnityEngine.Random.Range(0, gmRef.boardHeight);

				if (gmRef.board[genXPos, genYPos].isFilled) {
					if (gmRef.board[genXPos, genYPos].piece.pd is NormalPiece) {
						switch (UnityEngine.Random.Range(0, 3)) {
						case 0:
							gmRef.board[genXPos, genYPos].convertToSpecial((PieceDefinition)gmRef.pieceManager.GetComponent<VerticalPiece>());
							break;
						case 1:
							gmRef.board[genXPos, genYPos].convertToSpecial((PieceDefinition)gmRef.pieceManager.GetComponent<HorizontalPiece>());
							break;
						case 2:
							gmRef.board[genXPos, genYPos].convertToSpecial((PieceDefinition)gmRef.pieceManager.GetComponent<BombPiece>());
							break;
						}
						gmRef.audioScript.convertingSpecialFx.play();
						break;
					}
				}
				count++;
			}
		}
		Utils.toastAdd("Skill : Well Prepared!");
	}
}
