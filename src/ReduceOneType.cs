using UnityEngine;

public class ReduceOneType : Perks {
	public ReduceOneType() {
		title = "Skillful";
		desc = "Reduces the element in play by 1\n(Min 3 elements in play)";
	}

	/// <summary>
	/// Lowers the number of active colour types by one, to no fewer than 3, before the board is
	/// generated.
	/// </summary>
	public override void onPreGameStart(){
		if (JMFUtils.gm.NumOfActiveType > 3)
			JMFUtils.gm.NumOfActiveType--;
		Utils.toastAdd("Skill : Skillful!");
	}
}
