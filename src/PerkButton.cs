/*
 * Drives the button on one perk row. setMode stores the perk, the mode and the row layout, and
 * labels the button ADD or X. A click assigns or removes the perk on the current character, then
 * asks PerkList.control to move the row to the other list.
 */
using System;
using UnityEngine;

public class PerkButton : MonoBehaviour {
	private Perks thisPerk;
	private tk2dUILayout layout;
	private bool isAdd;

	/// <summary>
	/// The click handler is added on every enable and removed on every disable.
	/// </summary>
	private void OnEnable() {
		tk2dUIItem myButton = GetComponent<tk2dUIItem>();
		myButton.OnClick += executeCommand;
	}

	private void OnDisable() {
		GetComponent<tk2dUIItem>().OnClick -= executeCommand;
	}

	public void setMode(Perks inPerk, bool type, tk2dUILayout inLayout) {
		thisPerk = inPerk;
		isAdd = type;
		layout = inLayout;
		if (isAdd) {
			GetComponentInChildren<tk2dTextMesh>().text = "ADD";
		} else {
			GetComponentInChildren<tk2dTextMesh>().text = "X";
		}
	}

	private void executeCommand() {
		if (isAdd) {
			// Adding is refused with a toast once the assigned count reaches perkCapacity, so
			// capacity 3 allows three perks.
			if (Player1.chr.perksAssigned.Count < Player1.chr.perkCapacity) {
				Player1.chr.assignThisPerk(thisPerk);
				PerkList.control.changeThis(layout, isAdd, thisPerk);
			} else {
				Utils.toast("No skill slot available...");
			}
		} else {
			Player1.chr.designThisPerk(thisPerk);
			PerkList.control.changeThis(layout, isAdd, thisPerk);
		}
	}
}
