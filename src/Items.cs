/*
 * Shared base for every usable item: display text, costs, a persistent quantity and the
 * select-then-execute protocol. execute() runs when the item is picked, and execute(x, y) performs
 * the effect. Direct items reach execute(x, y) through confirmExecute, which passes 0, 0.
 * checkQuantity and usedAnItem both call into JMFItem.selected, so a slot must be selected before
 * either runs.
 */
using CodeStage.AntiCheat.ObscuredTypes;//use this instead of normal floats or others when needed cheat protection

public abstract class Items : BaseUnlockable {
  
  public bool isDirectUsage;
  
  //Other Conditions
  public string desc = string.Empty;
  public string spriteName = string.Empty;
  
  public ObscuredInt equippedStatus = 0;
  public ObscuredInt costCoins = 1000;
  public ObscuredInt costHonor = 10;
  
  protected ObscuredInt maxQuantity = 99;
  protected ObscuredInt _quantity = 0;
  public int quantity {
    get {
      // Reloaded from ObscuredPrefs on every get, under a key built from the object's ToString
      // text. So quantity++ reads the stored value and writes it back plus one.
      _quantity = ObscuredPrefs.GetInt(this.ToString() + " - item quantity", 0);
      return _quantity;
    }
    set {
      _quantity = value;
      ObscuredPrefs.SetInt(this.ToString() + " - item quantity", _quantity);
    }
  }

  //Self execution with varying x y values
  public abstract void execute();
  public abstract void execute(int x, int y);
  
  protected GameManager gm {
    get {
      return JMFUtils.gm;
    }
  }
  
  public virtual void confirmExecute() {
    execute(0, 0);
  }
  
  public virtual void cancelCmd() {
    JMFItem.selected = null;
  }
  
  protected virtual bool checkQuantity() {
    if (quantity == 0) {
      Utils.toast("Out of " + title + "...");
      // Deselecting here restores the slot's label and colour after the failed attempt.
      JMFItem.selected.deselectItem();
      return false;
    }
    return true;
  }
  
  public virtual void buyAnItem() {
    quantity++;
  }
  
  public virtual void usedAnItem() {
    quantity--;
    
    JMFItem.selected.ItemUsed();
  }
  
  public virtual bool withinLimit() {
    // Buying is allowed only below maxQuantity; for example, 98 of 99 allows exactly one more.
    if (quantity < maxQuantity) {
      return true;
    } else {
      return false;
    }
  
  }
  
}
