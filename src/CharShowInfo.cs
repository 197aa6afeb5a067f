/*
 * On click, shows through Utils.displayThis either the current character's description or its
 * title followed by its stats text, depending on iAmA.
 */
using UnityEngine;

public class CharShowInfo : MonoBehaviour {

	public enum InfoType{CHAR_INFO, STATS_INFO};
	public InfoType iAmA;
	
	public void executeClick(){
		switch(iAmA){
		case InfoType.CHAR_INFO:
			Utils.displayThis(Player1.chr.desc,0.8f);
			break;
		case InfoType.STATS_INFO:
			Utils.displayThis(Player1.chr.title+Player1.chr.statsDesc,0.8f);
			break;
		}
	}

}
