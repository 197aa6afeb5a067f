/*
 * Defines a board item that triggers SpecialFive's colour-matching power on a tapped basic piece.
 * An invalid tap plays the bad-move sound and keeps the item selected. A valid tap spends one
 * unit, plays the conversion sound and refreshes the board.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class RainbowItem : Items {

  public RainbowItem() {
    title = "Ying Yang";
    desc = "Destroys all of the selected element.";
    spriteName = "item-rainbowBomb";
    isDirectUsage = false;
    costCoins = 1000;
    costHonor = 2;
    unlocked = 1;
  }
  
  public override void execute() {
    if (checkQuantity()) {
      Utils.toast(title + " selected...");
    }
  }
  
  public override void execute(int x, int y) {
    GameManager gm = JMFUtils.gm;
    
    // Only a filled cell holding a NormalPiece qualifies. This keeps special pieces from being
    // used as the target.
    if (!gm.board[x, y].isFilled || !(gm.board[x, y].piece.pd as NormalPiece)) {
      gm.audioScript.badMoveSoundFx.play();
      return;
    }
    
    // The tapped piece's slotNum is passed to the power along with its position.
    int slotNum = gm.board[x, y].piece.slotNum;
    
    SpecialFive R5Script = gm.pieceManager.GetComponent<SpecialFive>();
    R5Script.doPower5MatchColored(new int[] {x, y}, true, slotNum, true);
    usedAnItem();
    
    gm.audioScript.convertingSpecialFx.play();
    gm.notifyBoardHasChanged();
  }
  
  
}
