/*
 * Item used in two steps. execute() checks stock and announces the selection. execute(x, y) then
 * fires the bomb piece's doPowerTMatch at the chosen normal piece without converting it first.
 */
using UnityEngine;

public class XBombItem : Items {
	public XBombItem() {
		title = "X-Element";
		desc = "Causes the selected basic element to erupt with the X-power.";
		spriteName = "item-XBomb";
		
		isDirectUsage = false;
		costCoins = 200;
		costHonor = 1;
		unlocked = 1;
	}
	
	public override void execute() {
		if(checkQuantity() == true)
			Utils.toast(this.title + " selected...");
	}
	
	public override void execute(int x, int y) {
		GameManager gm = JMFUtils.gm;
		// Empty cells and non-normal pieces get a bad-move sound and use up no stock.
		if(!gm.board[x,y].isFilled || !(gm.board[x,y].piece.pd is NormalPiece)) {
			gm.audioScript.badMoveSoundFx.play();
			return;
		}
		BombPiece bomb = gm.pieceManager.GetComponent<BombPiece>();
		// The power is triggered straight from the shared bomb definition, with the cell passed as
		// an x, y pair.
		bomb.doPowerTMatch(new int[]{x, y});
		usedAnItem();
		gm.audioScript.convertingSpecialFx.play();
		gm.notifyBoardHasChanged();
	}
}
