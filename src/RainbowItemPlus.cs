/*
 * Item used in two steps. execute() only checks stock and announces the selection. execute(x, y)
 * then turns the chosen cell into a Ying Yang special if it holds a filled normal piece.
 */
using UnityEngine;

public class RainbowItemPlus : Items {
	public RainbowItemPlus() {
		title = "Ying Yang+";
		desc = "Converts the selected basic element into a Ying Yang element.";
		spriteName = "item-rainbowBombPlus";
		
		isDirectUsage = false;
		costCoins = 1500;
		costHonor = 3;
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
		PieceDefinition rainbow = gm.pieceManager.GetComponent<SpecialFive>();
		gm.board[x,y].convertToSpecial(rainbow, 0);
		// Stock is taken only after the conversion succeeds.
		usedAnItem();
		gm.audioScript.convertingSpecialFx.play();
		gm.notifyBoardHasChanged();
	}
}
