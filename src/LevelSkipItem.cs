/*
 * Defines a direct-use item that unlocks the next level and leaves the current one. execute()
 * checks stock, then asks for confirmation only if a level in LevelManager.levelToUnlock still has
 * zero stars. execute(x, y) unlocks, spends one unit and shows a message whose callback fades back
 * to the current chapter.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelSkipItem : Items {

  public LevelSkipItem() {
    title = "Level Skip!";
    desc = "Stop & Skips the current level.\n(Next level will unlock, current level progress is unchanged)";
    spriteName = "item-skip";
    isDirectUsage = true;
    costCoins = 1000;
    costHonor = 2;
    unlocked = 1;
  }
  
  public override void execute() {
    if (checkQuantity()) {
      //Check if there are still levels to unlock
      bool found = false;
      foreach(string lvl in LevelManager.levelToUnlock) {
        // A single level with star progress 0 is enough to allow the skip.
        if (LevelManager.getStarProgress(lvl) == 0 ) {
          found = true;
        }
      }
      
      if (found) {
        Utils.confirmThis(confirmExecute, "Use " + title + "?", cancelCmd);
      } else {
        JMFItem.selected.deselectItem();
        gm.audioScript.badMoveSoundFx.play();
        Utils.toast("Failed : Next Level already unlocked...");
      }
    }
  }
  
  public override void execute(int x, int y) {
    // Unlocking happens before the unit is spent and before leaving the level.
    LevelManager.unlockTheNextLevel();
    usedAnItem();
    Utils.displayThis(exitThisLevel, "Level Skipped...");
  }
  
  private void exitThisLevel() {
    // Loads the current chapter scene with 0.2-second fades through black.
    AutoFade.LoadLevel(LevelManager.currentChapter, 0.2f, 0.2f, Color.black);
  }
  
  
}
