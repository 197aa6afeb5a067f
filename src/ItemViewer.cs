/*
 * Shows the details of JMFItem.inView in the shop panel, including both prices. Each refresh turns
 * the purchase safety lock back on.
 */
using UnityEngine;

public class ItemViewer : MonoBehaviour {

  public tk2dTextMesh title;
  public tk2dTextMesh desc;
  public tk2dTextMesh qty;
  
  public tk2dBaseSprite image;
  
  public tk2dUIToggleControl safetyLock;
  
  public tk2dTextMesh buyCoins;
  public tk2dTextMesh buyHonor;
  
  
  private Items item {
    get {
      return JMFItem.inView;
    }
  }
  
  
  private void Awake() {
    // Publishes its panel object and quantity label through JMFItem, so ItemBuyButton can update
    // the label after a purchase.
    JMFItem.viewerPanelRef = this.gameObject;
    JMFItem.subQtyTxt = qty;
  }
  
  public void displayCurrentInfo() {
    title.text = item.title;
    desc.text = item.desc;
    qty.text = "Qty : " + item.quantity;
    
    image.SetSprite(item.spriteName);
    
    buyCoins.text = "( " + (string.Format("{0:#,###0}", (int)item.costCoins)) + " Coins )";
    buyHonor.text = "( " + (string.Format("{0:#,###0}", (int)item.costHonor)) + " Honor )";
    
    safetyLock.IsOn = true;
  }
}
