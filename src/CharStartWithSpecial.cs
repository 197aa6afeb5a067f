/*
 * Perk that, once the battle begins, tries 10 times to turn a random normal piece into a special.
 * Each conversion picks vertical, horizontal or bomb with equal chance and plays the conversion
 * sound.
 */
using UnityEngine;

public class CharStartWithSpecial : Perks {
	public CharStartWithSpecial() {
		title = "TOBU hidden power";
		desc = "Starts the battle with 10 randomly placed power.";
	}
	
	public override void onGameStart() {
		GameManager gm = JMFUtils.gm;
		int x = 0;
		int y = 0;
		for(int i=0; i<10; i++) {
			// Each of the 10 conversions gets up to 999 random cells to find a filled normal
			// piece; if none is found, that conversion is skipped silently.
			for(int j=0; j<999; j++) {
				// Integer Random.Range excludes its upper bound, so x and y stay on the board and
				// the switch only ever sees 0, 1 or 2.
				x = UnityEngine.Random.Range(0, gm.boardWidth);
				y = UnityEngine.Random.Range(0, gm.boardHeight);
				if(gm.board[x,y].isFilled && gm.board[x,y].piece.pd is NormalPiece) {
					switch(UnityEngine.Random.Range(0, 3)) {
						case 0:
							gm.board[x,y].convertToSpecial(gm.pieceManager.GetComponent<VerticalPiece>());
							break;
						case 1:
							gm.board[x,y].convertToSpecial(gm.pieceManager.GetComponent<HorizontalPiece>());
							break;
						case 2:
							gm.board[x,y].convertToSpecial(gm.pieceManager.GetComponent<BombPiece>());
							break;
					}
					gm.audioScript.convertingSpecialFx.play();
					// Breaks only the inner search, so the outer loop moves on to the next
					// conversion.
					break;
				}
			}
		}
		Utils.toastAdd("Skill : TOBU hidden power...");
	}
}
