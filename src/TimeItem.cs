/*
 * Item that, after a confirmation, adds 45 seconds or 10 moves to the current battle. In custom
 * games it plays a bad-move sound and cancels instead.
 */
using UnityEngine;

public class TimeItem : Items {
	public TimeItem() {
		title = "Time Intel";
		desc = "Adds 45 secs / 10 moves to the current mission battle.";
		spriteName = "item-Time";
		
		isDirectUsage = true;
		costCoins = 1000;
		costHonor = 2;
		unlocked = 1;
	}
	
	public override void execute() {
		// Custom games are refused before any stock check or confirmation dialog.
		if(JMFUtils.wc.gameType == WinningGroup.CustomGame) {
			gm.audioScript.badMoveSoundFx.play();
			cancelCmd();
			return;
		}
		if(checkQuantity() == true)
			Utils.confirmThis(confirmExecute, "Use " + this.title + "?", cancelCmd);
	}
	
	public override void execute(int x, int y) {
		gm.audioScript.convertingSpecialFx.play();
		WinningConditions wc = JMFUtils.wc;
		// Whether the time label is shown decides the mode: a visible label adds time, otherwise
		// moves are added.
		if(wc.timeText.gameObject.activeSelf == true) {
			wc.TimeGiven += 45.0f;
			Utils.toastAdd("Time +45 secs");
		}
		else {
			wc.allowedMoves += 10;
			Utils.toastAdd("Moves +10");
		}
		usedAnItem();
	}
}
