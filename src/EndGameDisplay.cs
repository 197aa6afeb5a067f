/*
 * Shows the end-of-battle panel through a static instance that registers itself and hides in Awake
 * until endSequence is called. On a win it animates one star per level reached, unlocks the next
 * level, sets the reward text, and updates the stored hi score and star progress. On a loss it
 * shows a defeat message and points the button at the back action.
 */
using System.Collections;
using UnityEngine;

public class EndGameDisplay : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so endSequence works only after this panel's Awake has run.
	/// </summary>
	private static EndGameDisplay egd;
	
	public tk2dTextMesh nextTextObj;
	public tk2dTextMesh endTextObj;
	public tk2dTextMesh rewardTextObj;
	public tk2dUIItem nextUIItem;
	public WinningConditions wc;
	public LevelRewards lr;
	
	public Transform[] star = new Transform[3];
	
	private string hiScoreText = string.Empty;
	
	public static void endSequence(bool hasWon) {
		egd.gameObject.SetActive(true);
		egd.displayMessage(hasWon);
	}
	
	private void displayMessage(bool hasWon) {
		LeanTween.scale(gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeInCubic);
		if(hasWon == true) {
			switch(wc.sr) {
				case StarReached.NONE:
					break;
				case StarReached.ONE:
					StartCoroutine(animateStars(0, 0.3f));
					LevelManager.unlockTheNextLevel();
					break;
				case StarReached.TWO:
					StartCoroutine(animateStars(0, 0.3f));
					StartCoroutine(animateStars(1, 0.6f));
					LevelManager.unlockTheNextLevel();
					break;
				case StarReached.THREE:
					StartCoroutine(animateStars(0, 0.3f));
					StartCoroutine(animateStars(1, 0.6f));
					StartCoroutine(animateStars(2, 1.0f));
					LevelManager.unlockTheNextLevel();
					break;
			}
			// Stored star progress is read here before verifyHiScore raises it, so the rewards are
			// based on the progress from before this win.
			rewardTextObj.text = lr.giveRewards(wc.sr, (StarReached) LevelManager.getStarProgress(Application.loadedLevelName));
			verifyHiScore();
			int score = (int) JMFUtils.gm.score;
			endTextObj.text = "You won the battle !" + this.hiScoreText + string.Format("{0:#,###0}", score);
		}
		else {
			endTextObj.text = "You lost the battle...";
			nextTextObj.text = "Give Up";
			// On a loss the button label becomes "Give Up" and a click also runs the LevelButton's
			// back action.
			nextUIItem.OnClick += nextUIItem.gameObject.GetComponent<LevelButton>().executeBackButton;
		}
	}
	
	private void verifyHiScore() {
		int hi = LevelManager.getHiScore(Application.loadedLevelName);
		if((int) JMFUtils.gm.score > hi) {
			LevelManager.setHiScore(Application.loadedLevelName, (int) JMFUtils.gm.score);
			hiScoreText = "\nNew Hi Score ! : ";
		}
		else {
			hiScoreText = "\nScore : ";
		}
		int progress = LevelManager.getStarProgress(Application.loadedLevelName);
		// Compares the enum's numeric value, so stored progress is only ever raised, never
		// lowered.
		if((int) wc.sr > progress) {
			LevelManager.setStarProgress(Application.loadedLevelName, (int) wc.sr);
		}
	}
	
	private IEnumerator animateStars(int index, float delay) {
		yield return new WaitForSeconds(delay);
		LeanTween.move(wc.starMilestone[index], star[index].position, 0.8f);
		LeanTween.rotate(wc.starMilestone[index], star[index].eulerAngles, 0.8f);
		// The tweens were given the slot's position and angles as copied values, so pushing the
		// slot back in z afterwards doesn't change where the milestone lands.
		star[index].position += new Vector3(0.0f,0.0f,2.0f);
	}
	
	
	private void Awake() {
		egd = this;
		gameObject.SetActive(false);
	}
}
