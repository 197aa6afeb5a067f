using UnityEngine;

/// <summary>
/// Hands each board event on to the skills of Player1.activePerks (assigned and hidden), the
/// character and the scripts that listen through the delegates.
/// </summary>
public static class JMFRelay
{
	public delegate void onEventDelegate ();

	public static onEventDelegate dlgOnPlayerMove;
	public static onEventDelegate dlgOnBoardStabilize;
	public static onEventDelegate dlgOnNoMoreMoves;
	public static onEventDelegate dlgOnBossKilled;

	public static int luckModifierNum = 0;

	public static void onPreGameStart ()
	{
		luckModifierNum = 0;
		foreach (Perks p in Player1.activePerks) p.onPreGameStart ();
		Player1.chr.applyHealth ();
	}

	public static void onGameStart ()
	{
		foreach (Perks p in Player1.activePerks) p.onGameStart ();
	}

	public static void onCombo ()
	{
		foreach (Perks p in Player1.activePerks) p.onCombo ();
	}

	public static void onComboEnd ()
	{
		foreach (Perks p in Player1.activePerks) p.onComboEnd ();
	}

	public static void onPlayerMove ()
	{
		foreach (Perks p in Player1.activePerks) p.onPlayerMove ();
		if (dlgOnPlayerMove != null) dlgOnPlayerMove ();
	}

	public static void onBoardStabilize ()
	{
		foreach (Perks p in Player1.activePerks) p.onBoardStabilize ();
		if (dlgOnBoardStabilize != null) dlgOnBoardStabilize ();
	}

	public static void onNoMoreMoves ()
	{
		foreach (Perks p in Player1.activePerks) p.onNoMoreMoves ();
		if (dlgOnNoMoreMoves != null) dlgOnNoMoreMoves ();
	}

	public static void onBoardReset ()
	{
		foreach (Perks p in Player1.activePerks) p.onBoardReset ();
	}

	public static void onLevelRewards ()
	{
		foreach (Perks p in Player1.activePerks) p.onLevelRewards ();
	}

	/// <summary>
	/// Returns the score to add for a gain: the character's chi first, then each skill.
	/// </summary>
	public static int onScoreIssue (int scoreGain)
	{
		int gain = Player1.chr.applyStrength (scoreGain);
		foreach (Perks p in Player1.activePerks) gain = p.onScoreIssue (gain);
		return gain;
	}

	public static void onEnemyAttack (Board atkOrigin, int x, int y)
	{
		foreach (Perks p in Player1.activePerks) p.onEnemyAttack (atkOrigin, x, y);
	}

	public static void onBossDie ()
	{
		if (dlgOnBossKilled != null) dlgOnBossKilled ();
	}
}
