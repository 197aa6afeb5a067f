/*
 * Decides when a battle ends and how it is rated. Update redraws the time, moves and score texts
 * each frame and counts time down, while onPlayerMove and onPieceCleared record progress.
 * onBoardSettled checks the goal, then the spent limit, and endGame sets gm.isGameOver, picks the
 * stars and calls EndGameDisplay.endSequence. isItemUsable gates play: it is false until
 * startGame, and false again once time or moves run out.
 */
using UnityEngine;

/// <summary>
/// The battle's goal and limits, set by the level. startGame begins the battle; it ends once the
/// board has settled with the goal met or the time or moves spent. CustomGame (survival) is ended
/// by CustomGameMode instead.
/// </summary>
public class WinningConditions : MonoBehaviour
{
	public WinningGroup gameType = WinningGroup.MaxMovesGame;
	public float TimeGiven = 60f;
	public int allowedMoves = 20;
	public int scoreOne = 1000;
	public int scoreTwo = 2000;
	public int scoreThree = 3000;
	public GameObject[] starMilestone = new GameObject[3];
	public tk2dTextMesh timeText;
	public tk2dTextMesh movesText;
	public tk2dTextMesh scoreText;
	public string startMessage = string.Empty;

	//civilians of the rescue battles
	public int numOfTreasures = 5;
	public int maxOnScreen = 2;
	public int chanceToSpawn = 10;
	public bool forceTreasureGame = false;

	//colour slots to collect in the types battles, and how many of each
	public int[] typesToCollect = new int[0];
	public int[] numToCollect = new int[0];
	/// <summary>
	/// Entry i counts clears of slot typesToCollect[i]; numToCollect needs as many entries, as
	/// isGoalMet reads it by the same index.
	/// </summary>
	[HideInInspector] public int[] collected = new int[0];

	[HideInInspector] public int treasuresCollected = 0;
	[HideInInspector] public bool isBossKilled = false;
	[HideInInspector] public StarReached sr = StarReached.NONE;
	[HideInInspector] public bool isItemUsable = false;

	void Awake ()
	{
		JMFUtils.wc = this;
		collected = new int[typesToCollect.Length];
		if (timeText != null) {
			timeText.gameObject.SetActive (isTimed ());
		}
	}

	bool isTimed ()
	{
		switch (gameType) {
		case WinningGroup.TimedGame:
		case WinningGroup.ShadedWithMaxTime:
		case WinningGroup.getTypesGameWithMaxTime:
		case WinningGroup.getTreasureGameWithMaxTime:
		case WinningGroup.bossFightWithMaxTime:
			return true;
		}
		return false;
	}

	bool isMoves ()
	{
		// CustomGame counts neither time nor moves; every other untimed type counts moves.
		return gameType != WinningGroup.CustomGame && !isTimed ();
	}

	public void startGame ()
	{
		isItemUsable = true;
		showLimits ();
	}

	void Update ()
	{
		showLimits ();
		if (!isItemUsable || !isTimed () || JMFUtils.gm.isGameOver) {
			return;
		}
		TimeGiven -= Time.deltaTime;
		if (TimeGiven <= 0) {
			// Clamped so the display shows 0; e.g. 0.3 seconds left with a 0.5-second frame gives
			// -0.2, stored as 0.
			TimeGiven = 0;
			// no more moves once time is up; the battle ends when the board settles
			isItemUsable = false;
			JMFUtils.gm.notifyBoardHasChanged ();
		}
	}

	void showLimits ()
	{
		if (timeText != null) {
			// Rounds up, so 4.2 seconds shows 5, and 0 appears only once time is spent.
			timeText.text = Mathf.CeilToInt (TimeGiven).ToString ();
		}
		if (movesText != null && isMoves ()) {
			movesText.text = allowedMoves.ToString ();
		}
		if (scoreText != null && JMFUtils.gm != null) {
			scoreText.text = string.Format ("{0:#,###0}", (int) JMFUtils.gm.score);
		}
	}

	public void onPlayerMove ()
	{
		// Moves never drop below 0; spending the last one also turns off isItemUsable.
		if (isMoves () && allowedMoves > 0) {
			allowedMoves--;
		}
		if (isMoves () && allowedMoves == 0) {
			isItemUsable = false;
		}
	}

	public void onPieceCleared (int slotNum)
	{
		for (int i = 0; i < typesToCollect.Length; i++) {
			if (typesToCollect [i] == slotNum) {
				collected [i]++;
			}
		}
	}

	public void onBoardSettled ()
	{
		if (JMFUtils.gm.isGameOver || gameType == WinningGroup.CustomGame) {
			return;
		}
		// The goal is checked before the limit, so meeting it on the last move or second still
		// wins.
		if (isGoalMet ()) {
			endGame (true);
		} else if (isTimed () ? TimeGiven <= 0 : allowedMoves <= 0) {
			// Timed and max-moves games win by reaching scoreOne; the other types lose here unless
			// every boss is already dead.
			endGame (gameType == WinningGroup.TimedGame || gameType == WinningGroup.MaxMovesGame ?
				JMFUtils.gm.score >= scoreOne : isBossDying ());
		}
	}

	// A boss killed by the last move or second is won: isBossKilled waits out its death routine.
	bool isBossDying ()
	{
		BossPanel bp = JMFUtils.gm.panelManager.GetComponent<BossPanel> ();
		if ((gameType != WinningGroup.bossFightWithMaxTime && gameType != WinningGroup.bossFightWithMaxMoves)
			|| bp == null || bp.bosses.Count == 0) {
			return false;
		}
		foreach (Boss boss in bp.bosses) {
			if (!boss.isDead) {
				return false;
			}
		}
		return true;
	}

	bool isGoalMet ()
	{
		switch (gameType) {
		case WinningGroup.getTreasureGameWithMaxTime:
		case WinningGroup.getTreasureWithMaxMoves:
			return treasuresCollected >= numOfTreasures;
		case WinningGroup.bossFightWithMaxTime:
		case WinningGroup.bossFightWithMaxMoves:
			return isBossKilled;
		case WinningGroup.ShadedWithMaxMoves:
		case WinningGroup.ShadedWithMaxTime:
			foreach (Board b in JMFUtils.gm.board) {
				// Any cell whose panel still holds a ShadedPanel fails the goal.
				if (b.panel.pnd is ShadedPanel) {
					return false;
				}
			}
			return true;
		case WinningGroup.getTypesGameWithMaxMoves:
		case WinningGroup.getTypesGameWithMaxTime:
			for (int i = 0; i < typesToCollect.Length; i++) {
				if (collected [i] < numToCollect [i]) {
					return false;
				}
			}
			return true;
		}
		// TimedGame and MaxMovesGame have no goal here and end only by their limit.
		return false;
	}

	void endGame (bool hasWon)
	{
		GameManager gm = JMFUtils.gm;
		// Set first so later Update and onBoardSettled calls return early.
		gm.isGameOver = true;
		isItemUsable = false;
		int score = (int) gm.score;
		// With thresholds 1000/2000/3000, a score of 2500 gives TWO; a win below scoreOne still
		// gets ONE.
		if (score >= scoreThree) {
			sr = StarReached.THREE;
		} else if (score >= scoreTwo) {
			sr = StarReached.TWO;
		} else if (score >= scoreOne || hasWon) {
			sr = StarReached.ONE;
		}
		EndGameDisplay.endSequence (hasWon);
	}
}
