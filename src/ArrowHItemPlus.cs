/*
 * Defines a board item that turns a tapped basic piece into a horizontal special piece in place
 * instead of detonating it. execute() checks stock and announces the selection. execute(x, y)
 * checks the cell, converts the piece, spends one unit and refreshes the board.
 */
using CodeStage.AntiCheat.ObscuredTypes;
  
public class ArrowHItemPlus : Items {

  public ArrowHItemPlus() {
    title = "H-Element+";
    desc = "Add the H-line power to the selected basic element.";
    spriteName = "item-HBombPlus";
    isDirectUsage = false;
    costCoins = 200;
    costHonor = 1;
  }
  
  public override void execute() {
    if (checkQuantity()) {
      Utils.toast(title + " selected...");
    }
  }
  
  public override void execute(int x, int y) {
    GameManager gm = JMFUtils.gm;
    
    // An empty cell or a non-NormalPiece only plays the bad-move sound, leaving the item selected
    // and its stock unchanged.
    if (!gm.board[x, y].isFilled || !(gm.board[x, y].piece.pd as NormalPiece)) {
      gm.audioScript.badMoveSoundFx.play();
      return;
    }
    
    // The piece's current slotNum is read before conversion and passed to
    // convertToSpecialNoDestroy.
    int slotNum = gm.board[x, y].piece.slotNum;
    PieceDefinition specialPiece = gm.pieceManager.GetComponent<HorizontalPiece>();
    gm.board[x, y].convertToSpecialNoDestroy(specialPiece, slotNum);
    usedAnItem();
    
    gm.audioScript.convertingSpecialFx.play();
    gm.notifyBoardHasChanged();
  }
}
