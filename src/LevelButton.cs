using System;
using UnityEngine;

public class LevelButton : MonoBehaviour {
	public UnityEngine.Object sceneToPlay;
	[HideInInspector]
	public string sceneToPlayName;
	public UnityEngine.Object[] sceneToUnlock;
	[HideInInspector]
	public string[] sceneToUnlockName;
	public UnityEngine.Object singleScene;
	[HideInInspector]
	public string singleSceneName;

	public void executeFromChapterMenu() {
		// Loads only if the "Unlocked" child is active. It records the chapter, level and unlock
		// list so the back, retry and continue buttons can return.
		if (transform.FindChild("Unlocked").gameObject.activeSelf) {
			LevelManager.currentChapter = Application.loadedLevelName;
			LevelManager.currentLevel = sceneToPlayName;
			LevelManager.levelToUnlock = sceneToUnlockName;
			AutoFade.LoadLevel(sceneToPlayName, 0.2f, 0.2f, Color.black);
		}
	}

	public void executeBackButton() {
		AutoFade.LoadLevel(LevelManager.currentChapter, 0.2f, 0.2f, Color.black);
	}

	public void executeRetryButton() {
		AutoFade.LoadLevel(LevelManager.currentLevel, 0.2f, 0.2f, Color.black);
	}

	public void executeGiveUpButton() {
		// Before the game has started (not over and items not yet usable) retry is refused. After
		// game over it retries at once. Otherwise it asks for confirmation first.
		if (!JMFUtils.gm.isGameOver && ! JMFUtils.wc.isItemUsable) {
			Utils.toast("Game not started yet..");
		} else if(JMFUtils.gm.isGameOver){
			executeRetryButton();
		} else {
			Utils.confirmThis(new Utils.dialogDelegate(executeRetryButton), "Give up and retry?");
		}
	}

	public void executeContinueButton() {
		AutoFade.LoadLevel(LevelManager.currentChapter, 0.2f, 0.2f, Color.black);
	}

	public void executeSingleScene() {
		//there is 2 ways to do for this
		Transform unlockedFlag = transform.FindChild("Unlocked");
		//1. set the sceneToPlay with the scene that need to be loaded, wont execute if locked. Useful for modes in game
		if (unlockedFlag) {
			if (unlockedFlag.gameObject.activeSelf) {
				AutoFade.LoadLevel(singleSceneName, 0.2f, 0.2f, Color.black);
			}
		} else {//2. if there is no lock button, just load normally
			AutoFade.LoadLevel(singleSceneName, 0.2f, 0.2f, Color.black);
		}
	}

	public void executeQuit() {
		LevelManager.quitApplication();
	}
}
