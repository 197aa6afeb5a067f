/*
 * Defines a board item that, once selected, fires a vertical-line blast from a tapped basic piece.
 * execute() only checks stock and announces the selection. execute(x, y) checks the cell, runs
 * VerticalPiece's power at that position, spends one unit and refreshes the board.
 */
using CodeStage.AntiCheat.ObscuredTypes;


public class ArrowVItem : Items {

  public ArrowVItem() {
    title = "V-Element";
    desc = "Causes the selected basic element to erupt with the vertical-line power.";
    spriteName = "item-VBomb";
    isDirectUsage = false;
    costCoins = 200;
    costHonor = 1;
    unlocked = 1;
  }
  
  public override void execute() {
    if (checkQuantity()) {
      Utils.toast(title + " selected...");
    }
  }
  
  public override void execute(int x, int y) {
    GameManager gm = JMFUtils.gm;
    
    // Only a filled cell holding a NormalPiece qualifies. On any other cell the item stays
    // selected and nothing is spent.
    if (!gm.board[x, y].isFilled || !(gm.board[x, y].piece.pd as NormalPiece)) {
      gm.audioScript.badMoveSoundFx.play();
      return;
    }
    
    VerticalPiece VBombScript = gm.pieceManager.GetComponent<VerticalPiece>();
    VBombScript.doPowerVertical(new int[] {x, y});
    usedAnItem();

    gm.audioScript.convertingSpecialFx.play();
    gm.notifyBoardHasChanged();
  }
  
  
}
