using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public abstract class BaseUnlockable {
	public string title = string.Empty; //can also double as a save key
	protected ObscuredInt unlocked = 0; //1 when unlocked, 0 when locked
	
	public BaseUnlockable(){//constructor in case we need it
		// This runs in the base constructor, before any derived constructor body. The key uses
		// ToString(), which is the type name unless overridden, not title.
		unlocked = loadLockStatus();
	}
	
	protected virtual int loadLockStatus(){//used to retreive data, can be overwritten to accomodate more complex tasks
		return ObscuredPrefs.GetInt(this.ToString() + " - unlockState",0);
	}
	protected virtual void saveLockStatus(){//used to store data, can be overwritten to accomodate more complex tasks
		ObscuredPrefs.SetInt(this.ToString() + " - unlockState",unlocked);
	}
	
	public bool isUnlocked(){ //checks if the player has this variation unlocked
		// Any nonzero stored value counts as unlocked.
		if(unlocked==0) return false;
		
		return true;
	}
	public void isUnlocked(bool status){ //sets whether the player has this variation unlocked
		if(status)	unlocked = 1;
		else		unlocked = 0;
		saveLockStatus();//changes were made so save status

		// Changing a perk or item lock makes the player reload character add-ons.
		if(!(this is Character))
			Player1.reloadChrAddOns();
	}
}
