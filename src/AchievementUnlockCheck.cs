/*
 * Shows whether one unlockable is locked or unlocked. Start compares reference's name with each
 * character, then each item, then each perk in Player1's lists. The first match goes to
 * checkStatus, which writes a type-prefixed title and colours the status sprite green or red.
 */
using System;
using UnityEngine;

public class AchievementUnlockCheck : MonoBehaviour {
	public UnityEngine.Object reference;
	public tk2dTextMesh titleTxt;
	public tk2dBaseSprite statusSprite;
	public tk2dTextMesh statusTxt;

	private void Start() {
		bool completed = false;
		foreach (Character chrRef in Player1.chrList) {
			// Matching uses the ToString text of each entry; if no character, item or perk
			// matches, the labels keep their scene values.
			if (chrRef.ToString().Equals(reference.name)) {
				checkStatus(chrRef);
				completed = true;
				break;
			}
		}

		if (!completed) {
			foreach (Items itmRef in Player1.itemList) {
				if (itmRef.ToString().Equals(reference.name)) {
					checkStatus(itmRef);
					completed = true;
					break;
				}
			}
		}

		if (!completed) {
			foreach (Perks perkRef in Player1.perkList) {
				if (perkRef.ToString().Equals(reference.name)) {
					checkStatus(perkRef);
					completed = true;
					break;
				}
			}
		}
	}

	private void checkStatus(BaseUnlockable buRef) {
		string selectOneType = string.Empty;
		if (buRef is Character) {
			selectOneType = "Character :\n";
		}
		if (buRef is Perks) {
			selectOneType = "Skill :\n";
		}
		if (buRef is Items) {
			selectOneType = "Boost :\n";
		}
		selectOneType += buRef.title;
		titleTxt.text = selectOneType;

		if (buRef.isUnlocked()) {
			statusSprite.color = Color.green;
			statusTxt.text = "Unlocked";
		} else {
			statusSprite.color = Color.red;
			statusTxt.text = "Locked";
		}
	}
}
