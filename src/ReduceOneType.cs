using UnityEngine;

public class ReduceOneType : Perks {
	public ReduceOneType() {
		title = "Skillful";
		desc = "Reduces the element in play by 1\n(Min 3 elements in play)";
	}

	/// <summary>
	/// Lowers the number of active colour types by one before the board is generated.
	/// </summary>
	public override void onPreGameStart(){
		JMFUtils.gm.NumOfActiveType--;
		Utils.toastAdd("Skill : Skillful!");
	}
}
