/*
 * Perk that counts moves and, on every tenth counted move, turns a random normal piece into a
 * vertical, horizontal or bomb special. Counting goes through a flag. onPlayerMove arms it, and
 * the next onPlayerMove or onBoardStabilize consumes it and counts one move.
 */
using UnityEngine;

public class MovesCreateSpecial : Perks {
	bool active;
	int moves = 10;
	
	public MovesCreateSpecial() {
		title = "Meditation";
		desc = "Adds power to a randomly choosen element every 10 moves.";
	}
	
	public override void onGameStart() {
		moves = 10;
		active = false;
	}
	
	/// <summary>
	/// The first move only arms the flag. A later move that arrives while the flag is still armed
	/// counts the earlier move but does not arm the flag again.
	/// </summary>
	public override void onPlayerMove() {
		if(active == true) {
			validatePower();
		}
		else {
			active = true;
		}
	}
	
	public override void onBoardStabilize() {
		if(active == true) {
			validatePower();
		}
	}
	
	private void validatePower() {
		active = false;
		moves--;
		// The counter runs down from 10; the tenth counted move brings it to 0, which resets it to
		// 10 and creates the power.
		if(moves < 1) {
			moves = 10;
			createPower();
		}
	}
	
	private void createPower() {
		GameManager gm = JMFUtils.gm;
		int x = 0;
		int y = 0;
		// Gets up to 999 random cells to find a filled normal piece; on failure it toasts, and the
		// counter has already restarted at 10.
		for(int i=0; i<999; i++) {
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
				Utils.toastAdd("Skill : Meditation!");
				return;
			}
		}
		Utils.toastAdd("Skill : Meditation failed...");
	}
}
