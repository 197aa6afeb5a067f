/*
 * Sets up one level entry on a chapter menu from saved progress. Start reads the star progress and
 * high score of the LevelButton's scene. LOCKED shows every locked object and hides every unlocked
 * one. Any other result does the reverse, writes the high score and tints the earned stars yellow.
 */
using UnityEngine;

public class LevelConfig : MonoBehaviour {
	public tk2dSprite[] stars;
	public GameObject[] locked;
	public GameObject[] unlocked;
	public tk2dTextMesh scoreText;
	public tk2dTextMesh levelNumber;
	private int hiScore;

	private StarReached sr = new StarReached();
	public bool LevelProgressOverride;
	public LevelButton lb;

	private void Start() {
		loadProgress();
	}

	/// <summary>
	/// Takes the number from the object's name by removing "Level ", so "Level 12" gives "12".
	/// </summary>
	public void autosetLevelNumber() {
		levelNumber.text = gameObject.name.Replace("Level ", string.Empty);
	}

	private void loadProgress() {
		int starReach = LevelManager.getStarProgress(lb.sceneToPlayName);
		sr = (StarReached) starReach;
		if (sr == StarReached.LOCKED && LevelProgressOverride) {
			sr = StarReached.NONE;
		}

		hiScore = LevelManager.getHiScore(lb.sceneToPlayName);

		setupProgress();
	}

	private void setupProgress() {
		if (sr == StarReached.LOCKED) {
			foreach (GameObject goRef in locked) {
				goRef.SetActive(true);
			}
			foreach (GameObject goRef in unlocked) {
				goRef.SetActive(false);
			}
		} else {
			foreach (GameObject goRef in locked) {
				goRef.SetActive(false);
			}
			foreach (GameObject goRef in unlocked) {
				goRef.SetActive(true);
			}
			// The format groups thousands and keeps one digit for zero, so 1234567 reads 1,234,567
			// where the culture uses commas and 0 reads 0.
			scoreText.text = "Hi Score : "+ string.Format("{0:#,###0}", hiScore).ToString();
			switch (sr) {
			case StarReached.ONE:
					stars[0].color = Color.yellow;
					break;
			case StarReached.TWO:
					stars[0].color = Color.yellow;
					stars[1].color = Color.yellow;
					break;
			case StarReached.THREE:
					stars[0].color = Color.yellow;
					stars[1].color = Color.yellow;
					stars[2].color = Color.yellow;
					break;
			}
		}
	}
}
