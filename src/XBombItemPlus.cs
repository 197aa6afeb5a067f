/*
 * Item used in two steps like the other targeted items, but execute(x, y) converts the chosen
 * normal piece into a bomb in place rather than detonating anything.
 */
using UnityEngine;

public class XBombItemPlus : Items {
	public XBombItemPlus() {
		title = "X-Element+";
		desc = "Add the X-power to the selected basic element.";
		spriteName = "item-XBombPlus";
		
		isDirectUsage = false;
		costCoins = 200;
		costHonor = 1;
	}
	
	public override void execute() {
		if(checkQuantity() == true)
			Utils.toast(this.title + " selected...");
	}
	
	public override void execute(int x, int y) {
		GameManager gm = JMFUtils.gm;
		// Only filled normal pieces qualify; anything else plays a bad-move sound and keeps the
		// stock.
		if(!gm.board[x,y].isFilled || !(gm.board[x,y].piece.pd is NormalPiece)) {
			gm.audioScript.badMoveSoundFx.play();
			return;
		}
		
		// The slot number is read before the conversion and handed to convertToSpecialNoDestroy
		// with the bomb definition.
		int slotNum = gm.board[x,y].piece.slotNum;
		PieceDefinition bomb = gm.pieceManager.GetComponent<BombPiece>();
		gm.board[x,y].convertToSpecialNoDestroy(bomb, slotNum);
		usedAnItem();
		gm.audioScript.convertingSpecialFx.play();
		gm.notifyBoardHasChanged();
	}
}
