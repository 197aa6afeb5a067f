/*
 * A perk that rolls once per player move to remove each WandererPiece. The first move only arms
 * the roll; the roll then runs at the next board stabilization or move, whichever comes first, and
 * disarms until the following move.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class NoGeishasPerk : Perks {
	private bool readyToAct;

	public NoGeishasPerk() {
		title = "Persuader";
		desc = "Chance to persuade the Geisha to leave the area safely each turn.\n(35% chance per Geisha)";
	}

	public override void onPreGameStart () {
		readyToAct = false;
	}

	public override void onPlayerMove () {
		if (readyToAct) {
			persuadeGeishas();
		}
		readyToAct = true;
	}

	public override void onBoardStabilize () {
		if (readyToAct) {
			persuadeGeishas();
		}
	}

	private void persuadeGeishas(){
		readyToAct = false;
		Board thisBoard;
		Board[,] b = JMFUtils.gm.board;
		int width = b.GetLength(0);
		int height = b.GetLength(1);
		for (int x = 0; x < width; x++) {
			for (int y = 0; y < height; y++) {
				thisBoard = b[x, y];
				if (thisBoard.isFilled) {
					if (thisBoard.piece.pd is WandererPiece) {
						// Range(0, 100) yields 0 to 99, so 35 of the 100 values pass.
						if (UnityEngine.Random.Range(0, 100) < 35) {
							thisBoard.piece.destroy();
						}
					}
				}
			}
		}
	}
}
