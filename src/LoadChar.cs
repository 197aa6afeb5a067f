/*
 * Fills one character-selection slot from Player1.chrList, setting its title and avatar and
 * showing either the locked or the unlocked object.
 */
using UnityEngine;

public class LoadChar : MonoBehaviour {
	
	private GameObject go;
	public tk2dTextMesh title;
	public tk2dSprite image;
	public int charSlot;
	
	public GameObject locked;
	public GameObject unlocked;
	
	private Character chr{
		get{return Player1.chrList[charSlot];}
	}

	// Use this for initialization
	void Start () {
		// Clamps the slot to the last list index, so a slot set past the end shows the final
		// character.
		charSlot = Mathf.Min(charSlot,Player1.chrList.Count-1);
		
		title.text = chr.title;
		image.SetSprite(chr.avatarImage);
		
		if(chr.isUnlocked()){
			locked.SetActive(false);
			unlocked.SetActive(true);
		}else{
			locked.SetActive(true);
			unlocked.SetActive(false);
		}
	}

	private void setChar(){
		// A locked character is not selected; instead a toast shows its unlock requirement.
		if(chr.isUnlocked())
			Player1.setChar(charSlot);
		else
			Utils.toast("Unlock by :\n"+chr.toUnlock);
	}
}
