/*
 * Moves a boost between the character's available list and its assigned list. setMode stores the
 * item, the direction and the row's layout, and labels the button. A click updates Player1.chr,
 * then asks ItemList.control to move the row to the other list.
 */
using UnityEngine;

public class ItemButton : MonoBehaviour {
  
  private Items thisItem;
  private tk2dUILayout layout;
  private bool isAdd;
  
  /// <summary>
  /// The handler is added here and removed in OnDisable, so disabling and re-enabling does not
  /// attach it twice.
  /// </summary>
  private void OnEnable() {
    tk2dUIItem tk2dButton = GetComponent<tk2dUIItem>();
    tk2dButton.OnClick += executeCommand;
  }
  
  private void OnDisable() {
    GetComponent<tk2dUIItem>().OnClick -= executeCommand;
  }
  
  public void setMode(Items inItem, bool type, tk2dUILayout inLayout) {
    
    thisItem = inItem;
    isAdd = type;
    layout = inLayout;
    
    
    if (isAdd) {
      GetComponentInChildren<tk2dTextMesh>().text = "Select";
    } else {
      GetComponentInChildren<tk2dTextMesh>().text = "X";
    }
  }
  
  private void executeCommand() {
    
    if (isAdd) {
      // Assignment stops once the assigned count reaches itemCapacity. For example, 3 assigned of
      // capacity 3 shows the toast and moves nothing.
      if(Player1.chr.itemsAssigned.Count < (int)Player1.chr.itemCapacity) {
        Player1.chr.assignThisItem(thisItem);
        ItemList.control.changeThis(layout, isAdd, thisItem);
      } else {
        Utils.toast("Max boost selected...");
      }
      
    } else {
      // Removal has no limit check. The row then moves back to the available list.
      Player1.chr.designThisItem(thisItem);
      ItemList.control.changeThis(layout, isAdd, thisItem);
    }
    
  }
  
  
}
