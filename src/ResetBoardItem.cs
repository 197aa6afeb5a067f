/*
 * Item that, after a confirmation, re-rolls every board cell to the first piece type with a random
 * element, then signals combo end and board reset to listeners.
 */
using UnityEngine;

public class ResetBoardItem : Items {
	public ResetBoardItem() {
		title = "Re-Roll~!";
		desc = "Change the elements on the current board.\n(Acts like Board Reset)";
		spriteName = "item-reset";
		
		isDirectUsage = true;
		costCoins = 400;
		costHonor = 1;
		maxQuantity = 10;
	}
	
	public override void execute() {
		if(checkQuantity() == true)
			Utils.confirmThis(confirmExecute, "Use " + this.title + "?", cancelCmd);
	}
	
	public override void execute(int x, int y) {
		customResetBoard();
		usedAnItem();
		// customResetBoard has already notified once; this second notify follows the stock change.
		gm.notifyBoardHasChanged();
	}
	
	private void customResetBoard() {
		for (int x = 0; x < gm.boardWidth; x++) {
			for (int y = 0; y < gm.boardHeight; y++) {
				// Every cell is animated and reset, filled or not, so the whole board is rewritten
				// in one pass.
				gm.animScript.doAnim(animType.CONVERTSPEC, x, y);
				gm.board[x,y].reset(gm.pieceTypes[0], gm.ranType());
			}
		}
		gm.notifyBoardHasChanged();
		JMFRelay.onComboEnd();
		JMFRelay.onBoardReset();
		// Cleared after the reset so that no possible-move check stays flagged as running.
		gm.isCheckingPossibleMoves = false;
		Utils.toastAdd("Re-Rolled~!");
	}
}
