/*
 * Drives one store button for a single SKU. It registers the SKU with the Android billing
 * singleton, fills its title, price and description once product details arrive, and routes a
 * click to a purchase. Awake adds the product only while the payment manager is not initialised,
 * and Start initialises the manager if needed. This way SKUs from buttons awakened together are
 * registered before the store loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class IAPButton : MonoBehaviour {  
  
  
  public string SKUName;
  public tk2dTextMesh title;
  public tk2dTextMesh cost;
  public tk2dTextMesh desc;
  
  
  
  
  private void Awake() {
    if (IAPCYNPaymentManager.isInited == false) {
      Singletone<AndroidInAppPurchaseManager>.instance.addProduct(SKUName);
    }
  }
  
  private void Start() {
    if (IAPCYNPaymentManager.isInited == false) {
      IAPCYNPaymentManager.init();
    }
    
    StartCoroutine(updateFields());
  }
  
  private IEnumerator updateFields() {
    var inventory = Singletone<AndroidInAppPurchaseManager>.instance.inventory;
    
    // Polls every 0.1 seconds, first until the inventory holds at least one product, then until
    // details for this SKU are found.
    while(inventory.products.Count < 1) {
      yield return new WaitForSeconds(0.1f);
    }
    
    GoogleProductTemplate gpt = null;
    while(gpt == null) {
      gpt = inventory.GetProductDetails(SKUName);
      yield return new WaitForSeconds(0.1f);
    }
    
    
    // Strips that fixed text from the store title before display.
    title.text = gpt.title.Replace("(Curse You Ninja~!)", string.Empty);
    cost.text = gpt.price;
    desc.text = gpt.description;
  }

  public void executeSKU() {
    switch(SKUName) {
      // ad_free is refused with a toast when ads are already paid for. Otherwise it is bought
      // without a confirmation dialog.
      case "ad_free" :    if (Player1.hasPaidForAds()) {
                            Utils.toast("Ads already disabled~");
                            return;
                          }
                          IAPCYNPaymentManager.purchase(SKUName);
                          break;
      
      // An experience ratio of exactly 1.0 counts as already maxed. Otherwise a confirmation
      // dialog calls afterConfirmed.
      case "max_level" :  if (Player1.chr.getExpRatio() == 1.0f) {
                            Utils.toast(Player1.chr.title+" is already at Max Level~!");
                            return;
                          }
                          Utils.confirmThis(afterConfirmed, "Are you sure you want to Max Level your " + Player1.chr.title+"?", textSize:0.8f);
                            break;
      
      
      // Any other SKU is purchased at once without a prompt.
      default :           afterConfirmed();
                          break; 
    }
  }
  
  private void afterConfirmed() {
    IAPCYNPaymentManager.purchase(SKUName);
  }
}
