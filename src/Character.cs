using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Each stat starts at 1, so only points above those base 1s count as spent. Example: stamina 3,
/// chi 1, luck 2 means 3 points used.
/// </summary>
public abstract class Character : BaseUnlockable {
	
	public string desc = "No Description...";
	public string toUnlock = "It's a secret!!";
	public string statsDesc = " Stats\n\nStamina -> extra 4 secs | 1 move per point | extra live per 5 points\n\nChi -> score value +4  per point | Survival rewards +5% per point\n\nLuck -> 5% chance in avoiding enemy attacks per point\n";
	public GameObject model;
	public string avatarImage = "charUnknown";
	
	protected ObscuredInt myLevel = 1;
	protected ObscuredInt exp = 0;
	/// <summary>
	/// expRequirements[myLevel] is the exp needed to leave that level. Index 0 is unused because
	/// levels start at 1. With 10 entries, level 10 is the cap.
	/// </summary>
	protected int[] expRequirements = new int[]{0,1,20,50,100,200,300,400,500,800};
	protected ObscuredInt maxStatsPoints = 0;
	protected ObscuredInt stamina = 1;//per point increase:port health by 5 levels. 1 extra move per turn. extra 1 sec per turn.
	protected ObscuredInt chi = 1;//extra 4 score (value) per turn. Strength activation costs less
	protected ObscuredInt luck = 1;//activation chance to miss attack slightly increases per point
	
	public List<Perks> perks = new List<Perks>();
	public List<Perks> perksAssigned = new List<Perks>();
	public List<Perks> hiddenPerks = new List<Perks>();
	/// <summary>
	/// Indexed by myLevel, so it needs one more entry than expRequirements. Level 10 gives 3 perk
	/// slots here.
	/// </summary>
	protected int[] myPerkLimit = new int[]{0,0,1,1,1,2,2,2,2,2,3};
	
	public ObscuredInt usedStatsPoints{
		get{return stamina + chi + luck - 3;}
	}
	public int remainingStats{
		get{return maxStatsPoints-usedStatsPoints;}
	}
	public int perkCapacity{
		get{return perkLimit();}
	}
	
	public List<Items> items = new List<Items>();
	public List<Items> itemsAssigned = new List<Items>();
	public ObscuredInt itemCapacity = 3;
	
	/// <summary>
	/// Perks and items load before stats. A derived constructor body runs after this, so any arrays
	/// it replaces are set after refreshData.
	/// </summary>
	public Character(){
		title = this.ToString ();
		loadPerks();
		loadItems();
		refreshData();
	}
	
	protected virtual void saveData(){}//to be used by class
	protected virtual void loadData(){}//to be used by class
	
	protected virtual int perkLimit(){
		return myPerkLimit[myLevel];
	}
	
	public virtual void saveMainData(){//this one should work for everyone
		ObscuredPrefs.SetInt(this.ToString () + " - myLevel",myLevel);
		ObscuredPrefs.SetInt(this.ToString () + " - exp",exp);
		ObscuredPrefs.SetInt(this.ToString () + " - MaxPoints",maxStatsPoints);
		ObscuredPrefs.SetInt(this.ToString () + " - Stamina",stamina);
		ObscuredPrefs.SetInt(this.ToString () + " - Chi",chi);
		ObscuredPrefs.SetInt(this.ToString () + " - Luck",luck);
		
		saveData();
	}
	protected virtual void refreshData(){
		myLevel = ObscuredPrefs.GetInt(this.ToString () + " - myLevel",1);
		exp = ObscuredPrefs.GetInt(this.ToString () + " - exp",0);
		maxStatsPoints = ObscuredPrefs.GetInt(this.ToString () + " - MaxPoints",0);
		stamina = ObscuredPrefs.GetInt(this.ToString () + " - Stamina",1);
		chi = ObscuredPrefs.GetInt(this.ToString () + " - Chi",1);
		luck = ObscuredPrefs.GetInt(this.ToString () + " - Luck",1);
		
		loadData();
	}
	
	public virtual void AddExp(int expGiven){
		// At the cap, exp is no longer added, but the data is still saved.
		if(myLevel < expRequirements.Length){
			exp += expGiven;
			checkNextLevel();
		}
		saveMainData();
	}
	
	public virtual void checkNextLevel(){//checks to see if we have leveled up (see how levelUp() works)
		if(myLevel<expRequirements.Length&&
		   exp >= expRequirements[myLevel]){
			// The remainder carries over. Example: level 2 with 15 exp gains 30, giving 45; minus
			// 20 leaves 25 at level 3.
			exp -= expRequirements[myLevel];
			levelUp();
		}
	}
	
	protected void levelUp(){
		Utils.toastAdd ("Level Up!");
		myLevel++;
		maxStatsPoints++;
		saveMainData();
		// Recursion allows one large gain to cross several levels.
		checkNextLevel();//to see if we have gone up more than one level
	}
	
	public virtual void increaseStamina(){
		stamina++;
		saveMainData();
	}
	
	public virtual void increaseChi(){
		chi++;
		saveMainData();
	}
	
	public virtual void increaseLuck(){
		luck++;
		saveMainData();
	}
	
	public virtual void applyHealth(){
		// Only points above 1 add time and moves, while lives use the whole stamina with integer
		// division. Stamina 3 gives +8 seconds, +2 moves and 0 lives; stamina 5 gives +16 seconds,
		// +4 moves and +1 life.
		JMFUtils.wc.TimeGiven+=(stamina-1)*4;
		JMFUtils.wc.allowedMoves+=(stamina-1);
		if(JMFUtils.cgm!=null)
			JMFUtils.cgm.lives+=(stamina/5);
	}
	
	public virtual int applyStrength(int scoreGain){
		// Example: chi 2 adds 8 to the score gain.
		return scoreGain + (chi*4);//xtra pnts per
	}
	public virtual float applyStrength(){//xtra pnts per
		// Multiplier of 5% per chi point. Chi 2 gives 1.10.
		return 1f+(chi*.05f);
	}
	public virtual float getStrengthCost(){//easier to activate
		// Chi 1 gives 1.0 and chi 3 gives 0.90. The cost reaches 0 at chi 21.
		return 1f-(.05f*(chi-1));
	}
	public virtual bool applyLuck(){
		int chance = luck*5;
		chance = chance + JMFRelay.luckModifierNum;
		// The roll is 0..100 inclusive. A chance of 10 succeeds on 11 of 101 rolls, and 100 or
		// more always succeeds.
		if(chance>=Random.Range(0,101))//you succeed in avoiding attack
			return true;
		return false;
	}
	
	/// <summary>
	/// maxStatsPoints is kept, so every spent point becomes available again.
	/// </summary>
	public void resetStats(){
		stamina=1;
		chi=1;
		luck=1;
		saveMainData();
	}
	
	public int getLevel(){
		return myLevel;
	}
	public float getExpRatio(){
		// Shows a full bar at the cap. Otherwise it is progress toward the current level's
		// requirement.
		if(myLevel>=expRequirements.Length) return 1f;
		return ((float)exp) / ((float)expRequirements[myLevel]);
	}
	public int getStamina(){
		return stamina;
	}
	public int getChi(){
		return chi;
	}
	public int getLuck(){
		return luck;
	}
	public void loadPerks(){
		foreach(Perks entry in Player1.perkList){
			verifyPerk(entry);
		}
	}
	
	private void verifyPerk(Perks toBeVerified){//fills in lists with perks
		if(toBeVerified.isUnlocked()){
			// The key joins the character and perk type names, so each character keeps its own
			// slot state. The shared entry's equippedStatus is set from this character's key.
			toBeVerified.equippedStatus = ObscuredPrefs.GetInt(this.ToString () + toBeVerified.ToString () + "isAssigned",0);
			if(toBeVerified.equippedStatus==0)
				perks.Add(toBeVerified);
			else
				perksAssigned.Add(toBeVerified);
		}
	}
	
	public void assignThisPerk(Perks inPerk){//moves this perk from no-slot list to a slot
		// The status is saved even if the perk is not in the free list. The list move happens only
		// if it is there, so it is never added twice.
		inPerk.equippedStatus=1;
		ObscuredPrefs.SetInt(this.ToString () + inPerk.ToString () + "isAssigned",inPerk.equippedStatus);
		if(perks.Contains(inPerk)){
			perks.Remove(inPerk);
			perksAssigned.Add(inPerk);
		}
	}
	
	public void designThisPerk(Perks inPerk){//moves this perk out of the slot
		inPerk.equippedStatus=0;
		ObscuredPrefs.SetInt(this.ToString () + inPerk.ToString () + "isAssigned",inPerk.equippedStatus);
		if(perksAssigned.Contains(inPerk)){
			perksAssigned.Remove(inPerk);
			perks.Add(inPerk);
		}
	}
	public void loadItems(){
		foreach(Items entry in Player1.itemList){
			verifyItem(entry);
		}
	}

	private void verifyItem(Items toBeVerified){//fills in lists with items
		if(toBeVerified.isUnlocked()){
			// Same per-character key scheme as perks.
			toBeVerified.equippedStatus = ObscuredPrefs.GetInt(this.ToString () + toBeVerified.ToString () + "isAssigned",0);
			if(toBeVerified.equippedStatus==0)
				items.Add(toBeVerified);
			else
				itemsAssigned.Add(toBeVerified);
		}
	}

	public void assignThisItem(Items inItem){//moves this item from no-slot list to a slot
		// Saved unconditionally; moved only if found, so there are no duplicates.
		inItem.equippedStatus=1;
		ObscuredPrefs.SetInt(this.ToString () + inItem.ToString () + "isAssigned",inItem.equippedStatus);
		if(items.Contains(inItem)){
			items.Remove(inItem);
			itemsAssigned.Add(inItem);
		}
	}

	public void designThisItem(Items inItem){//moves this item out of the slot
		inItem.equippedStatus=0;
		ObscuredPrefs.SetInt(this.ToString () + inItem.ToString () + "isAssigned",inItem.equippedStatus);
		if(itemsAssigned.Contains(inItem)){
			itemsAssigned.Remove(inItem);
			items.Add(inItem);
		}
	}
}
