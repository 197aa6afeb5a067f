/*
 * Builds the boost-selection screen with two scrollable lists: items the character can assign and
 * items already assigned. Start registers this object as ItemList.control, then instantiates one
 * row prefab per item and fills it through CustomizeListObject. Later ItemButton clicks call
 * changeThis, which moves the existing row between the lists and refills it instead of creating a
 * new one. The header shows the assigned count against itemCapacity.
 */
using UnityEngine;

public class ItemScrollController : MonoBehaviour {
  
  public tk2dUILayout itemPrefab;
  public tk2dTextMesh itemLimitText;
  public tk2dTextMesh ChrText;
  public tk2dUIScrollableArea autoScrollableAreaAdd;
  public tk2dUIScrollableArea autoScrollableAreaDel;
  
  
  
  //INIT THE ITEM
  private void CustomizeListObject(tk2dUILayout layout, Items item, bool isAdd = true) {
      
    // Finds children by fixed names (Title, Desc, Quantity, ItemButton, InfoButton, Portrait), so
    // the prefab needs all six. isAdd decides whether the row's button assigns or removes.
    Transform rootTrans = layout.transform;

    rootTrans.Find("Title").GetComponent<tk2dTextMesh>().text = item.title;
    rootTrans.Find("Desc").GetComponent<tk2dTextMesh>().text = item.desc;
    
    tk2dTextMesh tempQty = rootTrans.Find("Quantity").GetComponent<tk2dTextMesh>();
    tempQty.text = "Qty : " + item.quantity;
    
    GameObject byButton = rootTrans.Find("ItemButton").gameObject;
    byButton.GetComponent<ItemButton>().setMode(item, isAdd, layout);
    
    ItemInfoButton infoButton = rootTrans.Find("InfoButton").GetComponent<ItemInfoButton>();
    infoButton.thisItem = item;
    infoButton.mainQtyTxt = tempQty;
    
    rootTrans.Find("Portrait").GetComponent<tk2dBaseSprite>().SetSprite(item.spriteName);

  }
  
  
  
  
  // Use this for initialization
  void Start() {
    // Registered before any row exists, so ItemButton clicks can reach changeThis.
    ItemList.control = this;
    ChrText.text = Player1.chr.title;
    
    foreach(Items item in Player1.chr.items) {
      var go = (Instantiate(itemPrefab)) as tk2dUILayout;
      // Each row goes in at ItemCount-1, just before the container's last layout item, so that
      // last item stays at the end.
      autoScrollableAreaAdd.ContentLayoutContainer.AddLayoutAtIndex(go, 
          tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaAdd.ContentLayoutContainer.ItemCount-1);
      CustomizeListObject(go, item, true);
    }
    
    foreach(Items item in Player1.chr.itemsAssigned) {
      
      var go = (Instantiate(itemPrefab)) as tk2dUILayout;
      autoScrollableAreaDel.ContentLayoutContainer.AddLayoutAtIndex(go, 
          tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaDel.ContentLayoutContainer.ItemCount-1);
      CustomizeListObject(go, item, false);
    }
    
    setitemLimitText();
  }

  public void changeThis(tk2dUILayout layout, bool fromList, Items item) {
    
    // true means the row sat in the available list. It moves to the assigned list and its button
    // becomes a remove button, and the reverse happens otherwise.
    if (fromList) {
      autoScrollableAreaAdd.ContentLayoutContainer.RemoveLayout(layout);
      autoScrollableAreaDel.ContentLayoutContainer.AddLayoutAtIndex(layout, 
      tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaDel.ContentLayoutContainer.ItemCount-1);
      CustomizeListObject(layout, item, false);
    } else {
      autoScrollableAreaDel.ContentLayoutContainer.RemoveLayout(layout);
      autoScrollableAreaAdd.ContentLayoutContainer.AddLayoutAtIndex(layout, 
      tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaAdd.ContentLayoutContainer.ItemCount-1);
      CustomizeListObject(layout, item, true);
    }
    
    setitemLimitText();
    
  }
  
  private void setitemLimitText() {
    itemLimitText.text = "Boosts Selected ( " + Player1.chr.itemsAssigned.Count + " of " + Player1.chr.itemCapacity +" )";
  }
  
}
