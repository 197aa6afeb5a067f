/*
 * Builds and maintains the perk assignment screen for the current character. Start registers this
 * object as PerkList.control. It then adds one prefab row per available perk to the add list and
 * one per assigned perk to the remove list. changeThis later moves a single row between the lists
 * and flips its button mode. The limit text is refreshed after the build and after each move.
 */
using UnityEngine;

public class PerkScrollController : MonoBehaviour {
	public tk2dUILayout perkPrefab;
	public tk2dTextMesh perkLimitText;
	public tk2dTextMesh ChrText;
	public tk2dUIScrollableArea autoScrollableAreaAdd;
	public tk2dUIScrollableArea autoScrollableAreaDel;

	/// <summary>
	/// Fills a row's Title and Desc text and hands its PerkButton the perk, mode and row, so a
	/// later click knows which list the row is in.
	/// </summary>
	private void CustomizeListObject(tk2dUILayout layout, Perks perk, bool isAdd) {
		Transform layoutTransform = layout.transform;
		layoutTransform.Find("Title").GetComponent <tk2dTextMesh>().text = perk.title;
		layoutTransform.Find("Desc").GetComponent <tk2dTextMesh>().text = perk.desc;

		GameObject button = layoutTransform.Find("PerkButton").gameObject;
		button.GetComponent <PerkButton>().setMode(perk, isAdd, layout);
	}

	private void Start() {
		PerkList.control = this;
		ChrText.text = Player1.chr.title;
		foreach (Perks perk in Player1.chr.perks) {
			tk2dUILayout newLayout = Instantiate(perkPrefab) as tk2dUILayout;
			// Inserting at ItemCount - 1 places each new row before the container's last item,
			// which keeps that item at the end.
			autoScrollableAreaAdd.ContentLayoutContainer.AddLayoutAtIndex(newLayout, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaAdd.ContentLayoutContainer.ItemCount - 1);
			CustomizeListObject(newLayout, perk, true);
		}
		foreach (Perks perk in Player1.chr.perksAssigned) {
			tk2dUILayout newLayout = Instantiate(perkPrefab) as tk2dUILayout;
			autoScrollableAreaDel.ContentLayoutContainer.AddLayoutAtIndex(newLayout, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaDel.ContentLayoutContainer.ItemCount - 1);
			CustomizeListObject(newLayout, perk, false);
		}
		setPerkLimitText();
	}

	/// <summary>
	/// The same layout object is moved rather than recreated, and rebinding it with the opposite
	/// mode makes its next click send it back.
	/// </summary>
	public void changeThis(tk2dUILayout layout, bool fromList, Perks perk) {
		if (fromList) {//this is basically a migration from add to delete
			autoScrollableAreaAdd.ContentLayoutContainer.RemoveLayout(layout);
			autoScrollableAreaDel.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaDel.ContentLayoutContainer.ItemCount - 1);
			CustomizeListObject(layout, perk, false);
		} else {//This is vice versa or basically delete to the add
			autoScrollableAreaDel.ContentLayoutContainer.RemoveLayout(layout);
			autoScrollableAreaAdd.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaAdd.ContentLayoutContainer.ItemCount - 1);
			CustomizeListObject(layout, perk, true);
		}

		setPerkLimitText();
	}

	private void setPerkLimitText() {
		perkLimitText.text = "Assigned Skills ( " + Player1.chr.perksAssigned.Count +" of " + Player1.chr.perkCapacity +" )";
	}
}
