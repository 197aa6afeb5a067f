/*
 * Pays out rewards when a level ends. Star tiers stack: each tier reached adds a random amount of
 * money from 1 to that tier's money, plus its fixed premium points and exp. The basic reward is
 * added only when the old score had no star. Totals build up in anti-cheat integer fields that
 * giveRewards never resets, then go to the player, unlockables are applied, and a summary string
 * is returned.
 */
using UnityEngine;
using System.Xml.Serialization;

public class LevelRewards : MonoBehaviour {

	[System.Serializable]
	public class OneStarRewards{
		public int premiumPoints = 0;
		public int money = 1;
		public int exp = 1;
	}
	
	[System.Serializable]
	public class TwoStarRewards{
		public int premiumPoints = 0;
		public int money = 3;
		public int exp = 1;
	}
	
	[System.Serializable]
	public class ThreeStarRewards{
		public int premiumPoints = 0;
		public int money = 5;
		public int exp = 1;
	}
	
	[System.Serializable]
	public class BasicRewards{
		public int premiumPoints = 0;
		public int money = 10;
		public int exp = 1;
	}
	
	public OneStarRewards oneStarRewards;
	public TwoStarRewards twoStarRewards;
	public ThreeStarRewards threeStarRewards;
	public BasicRewards basicRewards;
	public Object[] unlockables;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt totalMoney = 0;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt totalpremiumPoints = 0;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt totalExp = 0;
	
	public string giveRewards(StarReached newScore, StarReached oldScore){
		if(newScore >= StarReached.ONE){
			// Random.Range excludes its upper bound, so oneStarRewards.money 1 always adds 1. Two
			// stars on a first clear gives 1 + (1..3) + 10, that is 12 to 14 coins with the
			// default values.
			totalMoney += Random.Range(1,oneStarRewards.money+1);
			totalpremiumPoints += oneStarRewards.premiumPoints;
			totalExp += oneStarRewards.exp;
		}
		if(newScore >= StarReached.TWO){
			totalMoney += Random.Range(1,twoStarRewards.money+1);
			totalpremiumPoints += twoStarRewards.premiumPoints;
			totalExp += twoStarRewards.exp;
		}
		if(newScore >= StarReached.THREE){
			totalMoney += Random.Range(1,threeStarRewards.money+1);
			totalpremiumPoints += threeStarRewards.premiumPoints;
			totalExp += threeStarRewards.exp;
		}
		// Applied only when the old score was below one star, so replaying a cleared level skips
		// the basic reward.
		if(oldScore < StarReached.ONE){
			totalMoney += basicRewards.money;
			totalpremiumPoints += basicRewards.premiumPoints;
			totalExp +=  basicRewards.exp;
		}
		// The relay fires before any reward is paid to the player.
		JMFRelay.onLevelRewards();

		Player1.addMoney(totalMoney);
		Player1.addPremiumPoints(totalpremiumPoints);
		Player1.chr.AddExp(totalExp);
		LevelManager.performUnlocks(unlockables);
		// "{0:#,###0}" groups thousands, so 12345 prints as "12,345"; the Honor part appears only
		// when premium points are nonzero.
		if ((int)totalpremiumPoints == 0)
			return "Exp +" + string.Format("{0:#,###0}", totalExp) + ". You found " + string.Format("{0:#,###0}",totalMoney) + " coins!";
		else
			return "Exp +" + string.Format("{0:#,###0}", totalExp) + ",Honor +"+ totalpremiumPoints + ". You found " + string.Format("{0:#,###0}",totalMoney) + " coins!";
	}
}
