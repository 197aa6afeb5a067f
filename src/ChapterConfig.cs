/*
 * Sets up one chapter entry from saved star progress. A LOCKED result for the LevelButton's single
 * scene shows the locked object, unless LevelProgressOverride turns it into NONE. An open chapter
 * sums stars over levelsInChapterName, shows a count or mastered label, and runs the finish
 * unlocks when every level has three stars.
 */
using System;
using UnityEngine;

public class ChapterConfig : MonoBehaviour {
	public GameObject locked;
	public GameObject unlocked;
	public tk2dTextMesh starsGainedText;
	public UnityEngine.Object[] levelsInChapter;
	[HideInInspector]
	public string[] levelsInChapterName;
	public UnityEngine.Object[] finishUnlockables;

	private StarReached sr = new StarReached();
	public bool LevelProgressOverride;
	public bool singleChapterOnly;
	public LevelButton lb;

	private void Start() {
		loadProgress();
	}

	private void loadProgress() {
		// Chapter unlocking follows the star progress of lb's single scene. The chapter opens once
		// that scene is reached.
		int starReach = LevelManager.getStarProgress(lb.singleSceneName);
		sr = (StarReached)starReach;
		if (sr == StarReached.LOCKED && LevelProgressOverride) {
			sr = StarReached.NONE;
		}

		setupProgress();
	}

	private void setupProgress() {
		if (sr == StarReached.LOCKED) {
			locked.SetActive(true);
			unlocked.SetActive(false);
		} else {
			locked.SetActive(false);
			unlocked.SetActive(true);

			int totalStarGained = 0;
			int totalStarPossible = 0;
			foreach (string levelName in levelsInChapterName) {
				switch ((StarReached)LevelManager.getStarProgress(levelName)) {
				case StarReached.ONE:
					totalStarGained += 1;
					break;
				case StarReached.TWO:
					totalStarGained += 2;
					break;
				case StarReached.THREE:
					totalStarGained += 3;
					break;
				}
				// Every level adds 3 to the possible total, and LOCKED or NONE add no stars, so
				// ONE, THREE and LOCKED give 4 of 9.
				totalStarPossible += 3;
			}

			if (singleChapterOnly) {
				if (totalStarGained > 0) {
					starsGainedText.text = "( MASTERED )";
				}
			} else {
				starsGainedText.text = "( "+totalStarGained.ToString()+" of "+totalStarPossible.ToString()+" )";
			}

			// With an empty level list both totals are 0, so this holds and the unlocks run.
			if (totalStarGained == totalStarPossible) {
				LevelManager.performUnlocks(finishUnlockables);
			}
		}
	}
}
