/*
 * Wraps the Android billing singleton in static methods and event handlers that turn store results
 * into player rewards. init() subscribes to purchase, consume and setup events, then loads the
 * store. A successful setup requests product details. A failure at setup or at details clears the
 * init flag, so a later IAPButton Start calls init() again. In a purchase, ad_free is granted
 * directly; every other SKU is consumed, and only the consume callback grants its reward.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class IAPCYNPaymentManager : MonoBehaviour {  
  
  
  /// <summary>
  /// Set by purchase() and read only when a purchase reports response 7, where no purchase object
  /// is used.
  /// </summary>
  private static string currentPurchaseSKU;
  
  //==== BEGIN :: IAP STUFFS ====
  private static bool _isInited = false;
  
  public static ObscuredString base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
  
  
  
  
  public static void init() {
    _isInited = true;
    
    // The handlers are attached before loadStore, so they are in place when the store begins
    // reporting.
    Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
    Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
    Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
    
    Singletone<AndroidInAppPurchaseManager>.instance.loadStore(base64EncodedPublicKey);
    
  }
  
  
  public static void purchase(string SKU) {
    currentPurchaseSKU = SKU;
    Singletone<AndroidInAppPurchaseManager>.instance.purchase(SKU);
  }
  
  public static void consume(string SKU) {
    Singletone<AndroidInAppPurchaseManager>.instance.consume(SKU);
  }
  
  public static bool isInited {
    get {
      return _isInited;
    }
  }




  
  
  private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
    switch(purchase.SKU) {
      // ad_free is never consumed, so it stays owned, and its effect is applied here rather than
      // in the consume handler.
      case "ad_free"  :   Player1.disableAds();
                          Utils.displayThis("Ads are now disabled!");
                          break;
      
      // Consumable SKUs are consumed first. Their reward comes from OnProcessingConsumeProduct
      // only after consumption succeeds.
      default         :   consume(purchase.SKU);
                          break;
    }
    
    
  }
  
  private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
    switch(purchase.SKU) {
      // Each pack grants its base amount plus a bonus in a separate call. For example, cynhonor_10
      // adds 10 then 40, for 50 in total. cynhonor_500 has no bonus, and a SKU not listed here
      // grants nothing.
      case "cynhonor_10"          :   Player1.addPremiumPoints(10);
                                      Player1.addPremiumPoints(40);
                                      Utils.displayThis("Bought 10 Honor!\nBonus 40 Honor!");
                                      break;
      case "cynhonor_50"          :   Player1.addPremiumPoints(50);
                                      Player1.addPremiumPoints(200);
                                      Utils.displayThis("Bought 50 Honor!\nBonus 200 Honor!");
                                      break;
      case "cynhonor_100"         :   Player1.addPremiumPoints(100);
                                      Player1.addPremiumPoints(400);
                                      Utils.displayThis("Bought 100 Honor!\nBonus 400 Honor!");
                                      break;
      case "cynhonor_200"         :   Player1.addPremiumPoints(200);
                                      Player1.addPremiumPoints(800);
                                      Utils.displayThis("Bought 200 Honor!\nBonus 800 Honor!");
                                      break;
      case "cynhonor_500"         :   Player1.addPremiumPoints(500);
                                      Utils.displayThis("Bought 500 Honor!");
                                      break;
      
      case "max_level"            :   Player1.chr.AddExp(999999);
                                      Utils.displayThis("Power Leveled!");
                                      break;
      
      
    }
  }
  
  
  
  //==== BEGIN :: CALLS  ====
  private static void OnProductPurchased(CEvent e) {
    BillingResult result = e.data as BillingResult;
    
    if(result.isSuccess) {
      OnProcessingPurchasedProduct(result.purchase);
    } else {
      // Response 7 is Google Play billing's item-already-owned code. The SKU is rebuilt from
      // currentPurchaseSKU and processed as a new purchase, so a consumable gets consumed and
      // rewarded.
      if (result.response == 7) {
        OnProcessingPurchasedProduct(new GooglePurchaseTemplate(){SKU = currentPurchaseSKU});
      } else {
        AndroidMessage.Create("Product Purchase Failed..", result.message);
      }
    }
  }
  
  
  
  private static void OnProductConsumed(CEvent e) {
    BillingResult result = e.data as BillingResult;
    
    if(result.isSuccess) {
      OnProcessingConsumeProduct(result.purchase);
    } else {
      AndroidMessage.Create("Product usage failed..", result.message);
    }
  }
  
  
  
  private static void OnBillingConnected(CEvent e) {
    BillingResult result = e.data as BillingResult;
    // Removed first, so this handler runs once per init().
    Singletone<AndroidInAppPurchaseManager>.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected); 
    
    if(result.isSuccess) {
      Singletone<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
      // The details listener is attached only after setup succeeds.
      Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinished);
    } else {
      storeLoadFailed();
    }
  }
  
  
  private static void OnRetriveProductsFinished(CEvent e) {
    BillingResult result = e.data as BillingResult;
    // Also a one-shot listener. Success needs no step here, because IAPButton polls the inventory
    // for details itself.
    Singletone<AndroidInAppPurchaseManager>.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinished); 
    
    if(result.isSuccess) {
      
    } else {
      storeLoadFailed();
    }
  }
  
  
  private static void storeLoadFailed() {
    // Clearing the flag lets a later IAPButton Start call init() again.
    _isInited = false;
    AndroidMessage.Create("Connection Response", "Failed to retrieve info.\nPlease check internet connection and reload page again.");
  }
  
}
