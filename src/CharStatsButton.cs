/*
 * One component type serves either as a controller or as a single stat button, chosen by iAmA. The
 * CONTROL instance polls every frame, hiding the reset button while no points are spent and the
 * three stat buttons while none remain. The stat and reset buttons first ask for confirmation
 * through Utils.confirmThis, which is handed confirmedClick, and that method applies the change.
 */
using UnityEngine;

public class CharStatsButton : MonoBehaviour {

	public GameObject staminaBtn;
	public GameObject chiBtn;
	public GameObject luckBtn;
	public GameObject resetBtn;
	public StatButton iAmA = StatButton.CONTROL;
	
	// Update is called once per frame
	void Update () {
		if(iAmA==StatButton.CONTROL)checkButtonStatus();
	}
	
	/// <summary>
	/// Both checks read the current character, so switching characters updates the buttons on the
	/// next frame.
	/// </summary>
	private void checkButtonStatus(){
		if(Player1.chr.usedStatsPoints==0)
			resetBtn.SetActive(false);
		else
			resetBtn.SetActive(true);
		
		if(Player1.chr.remainingStats==0){
			staminaBtn.SetActive(false);
			chiBtn.SetActive(false);
			luckBtn.SetActive(false);
		}else{
			staminaBtn.SetActive(true);
			chiBtn.SetActive(true);
			luckBtn.SetActive(true);
		}
	}
	
	public void executeClick(){
		switch(iAmA){
		case StatButton.STAMINA:
			Utils.confirmThis(confirmedClick,"Add Stamina?");
			break;
		case StatButton.CHI:
			Utils.confirmThis(confirmedClick,"Add Chi?");
			break;
		case StatButton.LUCK:
			Utils.confirmThis(confirmedClick,"Add Luck?");
			break;
		case StatButton.RESET:
			// More than 9 means at least 10 honor, the amount confirmedClick spends; with less,
			// only the error runs and no confirmation appears.
			if(Player1.getPremiumPoints()>9)
				Utils.confirmThis(confirmedClick,"Confirm spend 10 honor to reset stats?");
			else
				Player1.premiumPointsError();
			break;
		}
	}
	
	public void confirmedClick(){
		switch(iAmA){
		case StatButton.STAMINA:
			Player1.chr.increaseStamina();
			break;
		case StatButton.CHI:
			Player1.chr.increaseChi();
			break;
		case StatButton.LUCK:
			Player1.chr.increaseLuck();
			break;
		case StatButton.RESET:
			// Honor is spent before the stats go back to 1 each.
			Player1.usePremiumPoints(10);
			Player1.chr.resetStats();
			Utils.toast("Stats Reset!");
			break;
		}
	}

}
