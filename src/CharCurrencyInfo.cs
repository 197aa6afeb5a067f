/*
 * Keeps two text meshes showing the player's coins and honor, starting a loop in Start that
 * refreshes them every 0.2 seconds for as long as the component runs.
 */
using UnityEngine;
using System.Collections;

public class CharCurrencyInfo : MonoBehaviour {
	
	public tk2dTextMesh coinsTxt;
	public tk2dTextMesh honorTxt;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(updateInfo());
	}
	
	IEnumerator updateInfo(){
		while(true){
			// The format groups thousands and always shows at least one digit, so 1234567 shows as
			// 1,234,567 and 0 shows as 0.
			coinsTxt.text = "Coins : "+string.Format("{0:#,###0}",Player1.getMoney());
			honorTxt.text = "Honor : "+string.Format("{0:#,###0}",Player1.getPremiumPoints());
			yield return new WaitForSeconds(.2f);
		}
	}
}
