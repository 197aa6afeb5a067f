/*
 * Defines a board item that removes a single tapped piece. execute() only checks stock. execute(x,
 * y) rejects empty cells, special pieces and panels that are not destructible, then destroys the
 * cell's content, spends one unit and plays the conversion animation.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class CollectOneItem : Items {

  public CollectOneItem() {
    title = "Sneaky Hands";
    desc = "Collects the selected element.\n(except Ying Yang)";
    spriteName = "item-collect";
    isDirectUsage = false;
    costCoins = 50;
    costHonor = 1;
    // Caps stock at 20 instead of the base 99, so withinLimit() refuses a purchase once 20 are
    // held.
    maxQuantity = 20;
    unlocked = 1;
  }
  
  public override void execute() {
    if (checkQuantity()) {
      Utils.toast(title + " selected...");
    }
  }
  
  public override void execute(int x, int y) {
    GameManager gm = JMFUtils.gm;
    
    if (!gm.board[x, y].isFilled || gm.board[x, y].piece.pd.isSpecial 
          || !gm.board[x, y].panel.isDestructible()) {
      gm.audioScript.badMoveSoundFx.play();
      return;
    }
    
    gm.board[x, y].destroyBox();
    usedAnItem();
    
    gm.audioScript.convertingSpecialFx.play();
    gm.animScript.doAnim(animType.CONVERTSPEC, x, y);
    gm.notifyBoardHasChanged();
  }
  
  
}
