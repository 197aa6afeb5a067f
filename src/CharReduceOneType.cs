using UnityEngine;

public class CharReduceOneType : Perks {
	public CharReduceOneType() {
		title = "Seishin Element";
		desc = "Reduces the element in play by 1\n(Min 3 elements in play)";
	}
	
	public override void onPreGameStart() {
		// This lowers the active element count by one, to no fewer than the stated minimum of 3.
		if (JMFUtils.gm.NumOfActiveType > 3)
			JMFUtils.gm.NumOfActiveType--;
		Utils.toastAdd("Skill : Seishin element!");
	}
}
