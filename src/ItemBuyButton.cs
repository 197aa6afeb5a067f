/*
 * Buys one unit of the item shown in the shop viewer (JMFItem.inView), paying with honor or coins
 * according to isUsingHonor. A click checks the stock cap, then the balance, and asks for
 * confirmation when the safety lock is on. buyThisItem charges the player, adds one to the stored
 * quantity and refreshes both quantity labels registered in JMFItem.
 */
using UnityEngine;

public class ItemBuyButton : MonoBehaviour {

  public bool isUsingHonor = false;
  public tk2dUIToggleControl safetyLock;
  
  public Items item {
    get {
      return JMFItem.inView;
    }
  }
  
  /// <summary>
  /// The click handler is attached once in Start and not detached.
  /// </summary>
  private void Start() {
    tk2dUIItem tk2dButton = GetComponent<tk2dUIItem>();
    tk2dButton.OnClick += executeCommand;
  }
  
  private void executeCommand() {
    // Checked before the balance, so an item at its cap is refused even when the player can afford
    // it.
    if (!item.withinLimit()) {
      Utils.toast("Max Reached...");
      return;
    }
    
    if (isUsingHonor) {
      if (Player1.getPremiumPoints() >= (int)item.costHonor) {
        if (safetyLock.IsOn) {
          // The format adds thousands separators; for example, 1000 shows as 1,000.
          Utils.confirmThis(buyThisItem, "Buy " + item.title + " for " + 
                            (string.Format("{0:#,###0}", (int)item.costHonor)) + " honor?");
        } else {
          buyThisItem();
        }
      } else {
        Utils.displayThis("Not enough honor!");
      }
    } else {
      if (Player1.getMoney() >= (int)item.costCoins) { 
        if (safetyLock.IsOn) {
          Utils.confirmThis(buyThisItem, "Buy " + item.title + " for " 
                            + (string.Format("{0:#,###0}", (int)item.costCoins)) + " coins?");
        } else {
          buyThisItem();
        }
      } else {
        Utils.displayThis("Not enough coins!");
      }
    }
    
  }
  
  private void buyThisItem() {
    // Paying the man now..
    if (isUsingHonor) {
      Player1.usePremiumPoints((int)item.costHonor);
    } else {
      Player1.useMoney((int)item.costCoins);
    }
    
    item.buyAnItem();
    Utils.toast(item.title + " bought!");
    
    // UPDATE ALL TEXTS BELOW
    JMFItem.mainQtyTxt.text = "Qty : " + item.quantity;
    JMFItem.subQtyTxt.text = "Qty : " + item.quantity;
    
  }
  
}
