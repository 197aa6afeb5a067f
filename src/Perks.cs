/*
 * Abstract base for perks that adds a description and an obscured equipped status to
 * BaseUnlockable. It provides empty game-event hooks for subclasses to override. By default,
 * onScoreIssue returns the gained score unchanged, so an override can scale or replace it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public abstract class Perks : BaseUnlockable {
	public string desc = string.Empty;
	public ObscuredInt equippedStatus = 0;

	public virtual void onPreGameStart() {
	}

	public virtual void onGameStart() {
	}

	public virtual void onCombo() {
	}

	public virtual void onComboEnd() {
	}

	public virtual void onPlayerMove() {
	}

	public virtual void onBoardStabilize() {
	}

	public virtual void onNoMoreMoves() {
	}

	public virtual void onBoardReset() {
	}

	public virtual void onLevelRewards() {
	}

	public virtual int onScoreIssue(int scoreGain) {
		return scoreGain;
	}

	public virtual void onEnemyAttack(Board atkOrigin, int x, int y) {

	}
}
