using UnityEngine;

public class CharReduceOneType : Perks {
	public CharReduceOneType() {
		title = "Seishin Element";
		desc = "Reduces the element in play by 1\n(Min 3 elements in play)";
	}
	
	public override void onPreGameStart() {
		// This lowers the active element count by one. The code itself does not enforce the stated
		// minimum.
		JMFUtils.gm.NumOfActiveType--;
		Utils.toastAdd("Skill : Seishin element!");
	}
}
