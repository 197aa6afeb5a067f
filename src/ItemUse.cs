/*
 * Represents one in-level item slot. It shows the assigned item's icon and quantity and manages
 * selection through the static JMFItem.selected. clickedThis deselects any other slot, then either
 * runs a direct item at once or marks this slot selected, so a later board tap can reach
 * execute(x, y). ItemUsed, called from Items.usedAnItem, marks the slot used. This blocks further
 * clicks unless the game manager's itemUseOverride is set.
 */
using UnityEngine;

public class ItemUse : MonoBehaviour {
  
  public Items thisItem;
  public int itemSlotNum;
  /// <summary>
  /// Set only by ItemUsed.
  /// </summary>
  [HideInInspector] public bool used = false;
  
  
  [HideInInspector] public bool usedOverride {
    get {
      return JMFUtils.gm.itemUseOverride;
    }
  }
  
  public void initItemHere(Items anItem) {
    thisItem = anItem;
    GetComponentInChildren<tk2dBaseSprite>().SetSprite(thisItem.spriteName);
    GetComponentInChildren<tk2dTextMesh>().text = thisItem.quantity.ToString();
    checkGrey();
  }
  
  public void clickedThis() {
    //If already used, then return
    if (used && !usedOverride) {
      return;
    }
    
    //CATCH IF GAME OVER, DON'T TOUCH THESE ITEMS
    if (JMFUtils.gm.isGameOver || !JMFUtils.wc.isItemUsable) {
      return;
    }
    
    if (JMFItem.selected) {
      // Clicking the selected slot again toggles it off.
      if (JMFItem.selected == this) {
        Utils.toast("Item deselected");
        JMFItem.selected.deselectItem();
        return;
      } else {
        JMFItem.selected.deselectItem();
      }
    }
    
    
    if (thisItem.isDirectUsage) {
      // Direct items are marked selected too, because checkQuantity and usedAnItem act on
      // JMFItem.selected.
      JMFItem.selected = this;
      thisItem.execute();
    } else {
      selectItem();
    }
    
  }
  
  public void deselectItem() {
    JMFItem.selected = null;
    
    GetComponentInChildren<tk2dTextMesh>().text = thisItem.quantity.ToString();
    GetComponentInChildren<tk2dBaseSprite>().color = Color.white;
    checkGrey();
  }
  
  public void selectItem() {
    JMFItem.selected = this;
    
    GetComponentInChildren<tk2dTextMesh>().text = "SELECTED";
    GetComponentInChildren<tk2dBaseSprite>().color = Color.grey;
    
    thisItem.execute();
  }
  
  public void ItemUsed() {
    JMFItem.selected = null;
    
    used = true;
    GetComponentInChildren<tk2dTextMesh>().text = "USED";
    GetComponentInChildren<tk2dBaseSprite>().color = Color.red;
    
    
    // With the override on, the slot returns to its normal look and shows the remaining quantity.
    if (usedOverride) {
      GetComponentInChildren<tk2dBaseSprite>().color = Color.white;
      GetComponentInChildren<tk2dTextMesh>().text = thisItem.quantity.ToString();
      checkGrey();
    }
    
  }
  
  private void checkGrey() {
    if (thisItem.quantity == 0) {
      GetComponentInChildren<tk2dBaseSprite>().color = Color.grey;
    }
  }
  

  // Use this for initialization
  void Start() {
    
    // itemSlotNum is 1-based. With two assigned items, slots 1 and 2 show them and slot 3
    // deactivates itself.
    if (Player1.chr.itemsAssigned.Count >= itemSlotNum) {
      initItemHere(Player1.chr.itemsAssigned[itemSlotNum-1]);
    } else {
      this.gameObject.SetActive(false);
    }
  
  }

  
}
