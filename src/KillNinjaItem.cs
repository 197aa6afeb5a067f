/*
 * Defines a direct-use item that hits every minion panel on the board. execute() scans for at
 * least one MinionPanel. If none exists, it cancels with a bad-move sound; otherwise it asks for
 * confirmation. execute(x, y) ignores its coordinates, applies ten gotHit calls to each minion
 * panel and spends one unit.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KillNinjaItem : Items {

  public KillNinjaItem() {
    title = "Poison Dust";
    desc = "Kills all enemy ninja currently in play.";
    spriteName = "item-deathcloud";
    isDirectUsage = true;
    costCoins = 400;
    costHonor = 1;
  }
  
  public override void execute() {
    
    //Check whether there are enemies alive
    bool foundEnemy = false;
    Board currentBod;
    Board[,] b = gm.board;
    
    // The !foundEnemy condition ends the outer loop once the inner break has found a minion.
    for (int i = 0, iLen = b.GetLength(0); i < iLen && !foundEnemy; i++)
    {
      for (int j = 0, jLen = b.GetLength(1); j < jLen; j++)
      {
        currentBod = b[i, j];
        if (currentBod.panel.pnd as MinionPanel) {
          foundEnemy = true; break;
        }
      }
    }
    
    if (!foundEnemy) {
      gm.audioScript.badMoveSoundFx.play();
      cancelCmd();
      return;
    }
    
    
    if (checkQuantity()) {
      Utils.confirmThis(confirmExecute, "Use " + title + "?", cancelCmd);
    }
  }
  
  public override void execute(int x, int y) {
    
    Board temp;
    Board[,] board = gm.board;
    
    for (int k = 0, kLen = board.GetLength(0); k < kLen; k++)
    {
      for (int l = 0, lLen = board.GetLength(1); l < lLen; l++)
      {
        temp = board[k, l];
        if (temp.panel.pnd as MinionPanel) {
          // Each minion panel receives ten consecutive gotHit calls.
          for (int aux=0; aux < 10; aux++) {
            temp.panel.pnd.gotHit(temp.panel);
          }
        }
      }
    }
  
  
    usedAnItem();
  }
  
  
}
