/*
 * Defines a board item that, once selected, fires a horizontal-line blast from a tapped basic
 * piece. execute() only checks stock and announces the selection. execute(x, y) checks the cell,
 * runs HorizontalPiece's power at that position, spends one unit and refreshes the board.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class ArrowHItem : Items {

  public ArrowHItem() {
    title = "H-Element";
    desc = "Causes the selected basic element to erupt with the Horizontal-line power.";
    spriteName = "item-HBomb";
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
    
    HorizontalPiece HBombScript = gm.pieceManager.GetComponent<HorizontalPiece>();
    HBombScript.doPowerHorizontal(new int[] {x, y});
    usedAnItem();
    
    gm.audioScript.convertingSpecialFx.play();
    gm.notifyBoardHasChanged();
  }
  
  
}
