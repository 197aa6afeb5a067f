/*
 * Runs the scripted dialogs for one tutorial lesson, which tt picks in Awake. Each step shows a
 * message through Utils.displayThis and passes the next step as its callback, chaining the
 * dialogs. At its practice step a lesson starts the battle and subscribes to JMFRelay's
 * no-more-moves event. That handler clears the event, in most lessons waits two seconds in a
 * coroutine, and resumes the dialogs. The last step fades to the next tutorial scene or, after the
 * match-5 lesson, to the main menu.
 */
using System.Collections;
using UnityEngine;

public class TutorialMode : MonoBehaviour {
	/// <summary>
	/// Deactivated in Awake, so its intro panel never shows; each lesson calls startGame itself
	/// once its opening dialogs are closed.
	/// </summary>
	public GameObject startGameDisplay;
	
	public enum TutorialType {
		Basic_Match3,
		Basic_Match4,
		Basic_Match4Power,
		Basic_MatchT,
		Basic_MatchTPower,
		Basic_Match5,
		Basic_Match6
	}
	public TutorialType tt;
	
	/// <summary>
	/// Board resets are disabled and the start display is turned off here before the first dialog
	/// opens. Basic_Match6 has no case and opens no dialog.
	/// </summary>
	private void Awake() {
		JMFUtils.gm.allowReset = false;
		startGameDisplay.SetActive(false);
		switch(tt) {
			case TutorialType.Basic_Match3:
				Utils.displayThis(match3_1, "Welcome young Ninja..\nHere we will learn the basics of how to win battles!");
				break;
			case TutorialType.Basic_Match4:
				Utils.displayThis(match4_1, "Now... you are not limited by the length of the match.\nYou can match more than 3 in a row.");
				break;
			case TutorialType.Basic_Match4Power:
				Utils.displayThis(match4p_1, "The board has been re-arranged to show you how it works.");
				break;
			case TutorialType.Basic_MatchT:
				Utils.displayThis(matchT_1, "In battle, you are always faced with varying situations.");
				break;
			case TutorialType.Basic_MatchTPower:
				Utils.displayThis(matchTp_1, "The board has been re-arranged again.");
				break;
			case TutorialType.Basic_Match5:
				Utils.displayThis(match5_1, "You are learning well...");
				break;
		}
	}
	
	// ---- basic match 3 ----
	
	private void match3_1() {
		Utils.displayThis(match3_2, "The most basic of attack move is to form a match of 3 types of elements together in a row. This can be done either vertically or horizontally.");
	}
	
	private void match3_2() {
		Utils.displayThis(match3_3, "Try it by forming the provided match now...");
	}
	
	/// <summary>
	/// Starts the practice battle, then waits for the no-more-moves event, which is what moves the
	/// lesson on.
	/// </summary>
	private void match3_3() {
		JMFUtils.wc.startGame();
		JMFRelay.dlgOnNoMoreMoves += match3_4;
	}
	
	private void match3_4() {
		// Setting the delegate to null drops every subscriber, not just this method, so the step
		// runs once and no handler from this lesson stays on the static event.
		JMFRelay.dlgOnNoMoreMoves = null;
		Utils.displayThis(match3_5, "Nice work!\nLets move on to the next lesson.");
	}
	
	private void match3_5() {
		// Fades to the next lesson scene by name, which ends this lesson's dialog chain.
		AutoFade.LoadLevel("tutorial_01_02", 0.2f, 0.2f, Color.black);
	}
	
	
	// ---- basic match 4 ----
	private void match4_1() {
		Utils.displayThis(match4_2, "By matching 4 in a row, you create a 'line power' within the piece you just swiped.\nThe direction of the line power will depend on the direction of the swipe.");
	}
	
	private void match4_2() {
		Utils.displayThis(match4_3, "Try it by forming the provided match now...");
	}
	
	private void match4_3() {
		JMFUtils.wc.startGame();
		JMFRelay.dlgOnNoMoreMoves += match4_3_1;
	}
	
	/// <summary>
	/// Unlike the match-3 lesson, this one delays the follow-up dialog by two seconds; the delay
	/// needs a coroutine because a plain handler can't yield.
	/// </summary>
	private void match4_3_1() {
		JMFRelay.dlgOnNoMoreMoves = null;
		StartCoroutine(match4_4());
	}
	
	private IEnumerator match4_4() {
		yield return new WaitForSeconds(2.0f);
		Utils.displayThis(match4_5, "Great!\nNext, let's show you the ability of the 'line power'.");
	}
	
	private void match4_5() {
		AutoFade.LoadLevel("tutorial_01_03", 0.2f, 0.2f, Color.black);
	}
	
	// ---- line power ----
	
	private void match4p_1() {
		Utils.displayThis(match4p_2, "Form the basic match as you have been taught and watch it do it's job ~");
	}
	
	private void match4p_2() {
		JMFUtils.wc.startGame();
		JMFRelay.dlgOnNoMoreMoves += match4p_3;
	}
	
	private void match4p_3() {
		JMFRelay.dlgOnNoMoreMoves = null;
		StartCoroutine(match4p_3_1());
	}
	
	private IEnumerator match4p_3_1() {
		yield return new WaitForSeconds(2.0f);
		Utils.displayThis(match4p_4, "Isn't that nice...?\nOh.. I also need to remind you that all special powers provides more score than the basic match-3.");
	}
	
	/// <summary>
	/// The dialog steps from here to the scene change only chain to the next message.
	/// </summary>
	private void match4p_4() {
		Utils.displayThis(match4p_5, "So, aside from the fancy show and helping you clear the board... it also give you more points for each element piece collected!");
	}
	
	private void match4p_5() {
		Utils.displayThis(match4p_6, "You are encouraged to form as many specials as you can to obtain a better score for that current battle!");
	}
	
	private void match4p_6() {
		Utils.displayThis(match4p_7, "Now, lets proceed on with the next lesson.");
	}
	
	private void match4p_7() {
		AutoFade.LoadLevel("tutorial_01_04", 0.2f, 0.2f, Color.black);
	}
	
	
	// ---- basic match - T ----
	
	private void matchT_1() {
		Utils.displayThis(matchT_2, "Sometimes, you come across the possibility to form a double match of the same element..");
	}
	
	private void matchT_2() {
		Utils.displayThis(matchT_3, "Here is an example of such situations. \nTry making the match now.");
	}
	
	private void matchT_3() {
		JMFUtils.wc.startGame();
		JMFRelay.dlgOnNoMoreMoves += matchT_4;
	}
	
	/// <summary>
	/// Same handler shape as the other lessons: clear the event, wait two seconds, then show the
	/// result dialog.
	/// </summary>
	private void matchT_4() {
		JMFRelay.dlgOnNoMoreMoves = null;
		StartCoroutine(matchT_4_1());
	}
	
	private IEnumerator matchT_4_1() {
		yield return new WaitForSeconds(2.0f);
		Utils.displayThis(matchT_5, "As you can see, matches made in the shape of 'T' or 'L' will create a new power.");
	}
	
	private void matchT_5() {
		Utils.displayThis(matchT_6, "Keep in mind the how the power looks like.\nNext, lets watch how this power can help us during our battles...");
	}
	
	private void matchT_6() {
		AutoFade.LoadLevel("tutorial_01_05", 0.2f, 0.2f, Color.black);
	}
	
	// ---- power T ----
	
	private void matchTp_1() {
		Utils.displayThis(matchTp_2, "Form the basic match as you have been taught and watch it do it's job ~");
	}
	
	private void matchTp_2() {
		JMFUtils.wc.startGame();
		JMFRelay.dlgOnNoMoreMoves += matchTp_3;
	}
	
	/// <summary>
	/// The bomb lesson's practice ends the same way, and its follow-up dialog explains the 3x3
	/// clear.
	/// </summary>
	private void matchTp_3() {
		JMFRelay.dlgOnNoMoreMoves = null;
		StartCoroutine(matchTp_4());
	}
	
	private IEnumerator matchTp_4() {
		yield return new WaitForSeconds(2.0f);
		Utils.displayThis(matchTp_5, "As you can see, this power clears it's surroundings\n(3x3 square)\nwith the center being itself.");
	}
	
	private void matchTp_5() {
		Utils.displayThis(matchTp_6, "Usage of this power is best used to clear off unwanted surroundings.");
	}
	
	private void matchTp_6() {
		Utils.displayThis(matchTp_7, "Now, lets proceed on with the next lesson.");
	}
	
	private void matchTp_7() {
		AutoFade.LoadLevel("tutorial_01_06", 0.2f, 0.2f, Color.black);
	}
	
	// ---- basic match 5 ----
	
	private void match5_1() {
		Utils.displayThis(match5_2, "This is the last lesson I can teach you...");
	}
	
	private void match5_2() {
		Utils.displayThis(match5_3, "Previously we have learnt the 4-in-a-row match.");
	}
	
	private void match5_3() {
		Utils.displayThis(match5_4, "Now, go and try what happens when you match 5 elements in a row.");
	}
	
	/// <summary>
	/// Last practice step; its dialogs end in completion rewards and the main menu rather than
	/// another tutorial scene.
	/// </summary>
	private void match5_4() {
		JMFUtils.wc.startGame();
		JMFRelay.dlgOnNoMoreMoves += match5_5;
	}
	
	private void match5_5() {
		JMFRelay.dlgOnNoMoreMoves = null;
		StartCoroutine(match5_6());
	}
	
	private IEnumerator match5_6() {
		yield return new WaitForSeconds(2.0f);
		Utils.displayThis(match5_7, "Glad you managed to solve that on your own~\nI'm proud of you!");
	}
	
	private void match5_7() {
		Utils.displayThis(match5_8, "The Ying Yang element can merge with another element. It will then collect all other similar elements it merged with..");
	}
	
	private void match5_8() {
		Utils.displayThis(match5_9, "Unfortunately, this is all the knowledge this Training Dojo can offer you.");
	}
	
	private void match5_9() {
		Utils.displayThis(match5_10, "There are other conbinations out there which you must learn on your own.\nI know that you will be the greatest ninja in the near future!");
	}
	
	private void match5_10() {
		// Rewards are granted when this dialog opens, before the player closes it, so the unlock
		// toast and saved progress come first.
		completeTutorial();
		Utils.displayThis(match5_11, "You graduate this class with flying colors and earned the title Chunin~!\nSee you next time!");
	}
	
	private void match5_11() {
		// Leaves the tutorial chain for the main menu scene.
		AutoFade.LoadLevel("Menu - Main", 0.2f, 0.2f, Color.black);
	}
	
	
	// ======== end ========
	private void unlockChunin() {
		// Toasts only when unlockChr returns true; otherwise the unlock is silent.
		if(Player1.unlockChr("ChuninNinja")) {
			Utils.toast("Chunin Ninja Unlocked!");
		}
	}
	
	private void completeTutorial() {
		unlockChunin();
		// Writes 2 stars for the current scene directly and overwrites any stored value, unlike
		// EndGameDisplay, which only raises progress.
		LevelManager.setStarProgress(Application.loadedLevelName, 2);
	}
}
