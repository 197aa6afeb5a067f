/*
 * Switches an achievement screen between three unlockable lists: skills, characters and boosts. It
 * sets the title text, activates exactly one list object and deactivates the other two. Start
 * opens on the skills list.
 */
using UnityEngine;

public class AchievementSelector : MonoBehaviour {
	public GameObject skillsList;
	public GameObject charsList;
	public GameObject boostList;
	public tk2dTextMesh title;

	private void Start() {
		showUnlockableSkills();
	}

	private void showUnlockableSkills() {
		title.text = "Unlockable Skills";
		skillsList.SetActive(true);
		charsList.SetActive(false);
		boostList.SetActive(false);
	}

	private void showUnlockableChars() {
		title.text = "Unlockable Characters";
		skillsList.SetActive(false);
		charsList.SetActive(true);
		boostList.SetActive(false);
	}

	private void showUnlockableBoosts() {
		title.text = "Unlockable Boosts";
		skillsList.SetActive(false);
		charsList.SetActive(false);
		boostList.SetActive(true);
	}
}
