using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The match-3 board of a battle: board[x, y] (x to the right, y up), the player's swaps, and the
/// resolving of matches, powers, gravity and refills in waves of game time until it settles.
/// </summary>
public class GameManager : MonoBehaviour
{
	public int boardWidth = 8;
	public int boardHeight = 8;
	/// <summary>Cell size in world units.</summary>
	public float size = 1f;
	/// <summary>One component per piece definition; the scene sets it.</summary>
	public GameObject pieceManager;
	/// <summary>One component per panel definition; the scene sets it.</summary>
	public GameObject panelManager;
	/// <summary>[0] is the normal piece (filled in Start when empty).</summary>
	public PieceDefinition[] pieceTypes;
	public JMFSoundScript audioScript;
	public JMFAnimScript animScript;
	/// <summary>Colours in play: slots 0..NumOfActiveType-1.</summary>
	public int NumOfActiveType = 6;
	/// <summary>Game time each wave of the resolve takes.</summary>
	public float waveTime = 0.3f;
	public Gravity currentGravity = Gravity.DOWN;
	public bool allowReset = true;
	public bool moveOnlyAfterSettle = true;
	public bool overridePlayerMoveCombo = false;
	public bool itemUseOverride = false;

	[HideInInspector] public Board[,] board;
	[HideInInspector] public bool isGameOver;
	[HideInInspector] public int score;
	[HideInInspector] public int currentCombo;
	/// <summary>True while the settled board is being checked for a possible move.</summary>
	[HideInInspector] public bool isCheckingPossibleMoves;
	/// <summary>Civilians that have come onto the board this battle.</summary>
	[HideInInspector] public int civiliansSpawned;

	[HideInInspector] public bool hasStarted;
	bool resolving;
	bool inWave;
	Board swapFrom, swapTo;
	bool swapHorizontal;
	// Solid panels hit in the current wave: each takes at most one hit (or splash) a wave.
	readonly HashSet<BoardPanel> hitThisWave = new HashSet<BoardPanel> ();

	/// <summary>The board is generated and no resolve is running.</summary>
	public bool isSettled { get { return hasStarted && !resolving; } }

	void Awake ()
	{
		JMFUtils.gm = this;
		// The listeners of the last battle's scripts (survival, tutorial) go with their scene.
		JMFRelay.dlgOnPlayerMove = JMFRelay.dlgOnBoardStabilize = JMFRelay.dlgOnNoMoreMoves = JMFRelay.dlgOnBossKilled = null;
	}

	void Start ()
	{
		if (pieceTypes == null || pieceTypes.Length == 0)
			pieceTypes = new PieceDefinition[] { normalPiece, pieceManager.GetComponent<HorizontalPiece> (),
				pieceManager.GetComponent<VerticalPiece> (), pieceManager.GetComponent<BombPiece> (),
				pieceManager.GetComponent<SpecialFive> () };
		// Perks change the colour count and the scores here, before the board is made.
		JMFRelay.onPreGameStart ();
		createBoard ();
		for (int x = 0; x < boardWidth; x++)
			for (int y = 0; y < boardHeight; y++)
				if (board[x, y].panel.pnd == null) board[x, y].panel.setType (basicPanel, 0);
		for (int x = 0; x < boardWidth; x++)
			for (int y = 0; y < boardHeight; y++)
				if (board[x, y].replacementNeeded ()) board[x, y].createObject (normalPiece, colourWithoutMatch (x, y));
		if (allowReset && !hasPossibleMove ()) rerollColours ();
		hasStarted = true;
		JMFRelay.onGameStart ();
		forEachPanel (PanelHook.GameStart);
	}

	/// <summary>
	/// Makes the cells (no panel kind, no piece) unless they exist at this size. Start calls it; a
	/// level may call it before Start to set panels (setType) or pieces (createObject) of its own:
	/// Start then gives a BasicPanel only to cells without a kind and pieces only to empty cells.
	/// </summary>
	public void createBoard ()
	{
		if (board != null && board.GetLength (0) == boardWidth && board.GetLength (1) == boardHeight) return;
		board = new Board[boardWidth, boardHeight];
		for (int x = 0; x < boardWidth; x++)
			for (int y = 0; y < boardHeight; y++)
				board[x, y] = new Board (this, x, y);
	}

	NormalPiece normalPiece { get { return pieceManager.GetComponent<NormalPiece> (); } }

	BasicPanel basicPanel { get { return panelManager.GetComponent<BasicPanel> (); } }

	public int ranType ()
	{
		return Random.Range (0, NumOfActiveType);
	}

	public bool inBoard (int x, int y)
	{
		return x >= 0 && y >= 0 && x < boardWidth && y < boardHeight;
	}

	#region The player's move

	/// <summary>
	/// The player swipes the piece at (x, y) toward (x + dx, y + dy). False when refused (with the
	/// bad-move sound) or swapped back for want of a match; true when it is a move.
	/// </summary>
	public bool swapRequest (int x, int y, int dx, int dy)
	{
		WinningConditions wc = JMFUtils.wc;
		if (!hasStarted || isGameOver || wc == null || !wc.isItemUsable || (resolving && moveOnlyAfterSettle))
			return refuse ();
		if (System.Math.Abs (dx) + System.Math.Abs (dy) != 1 || !inBoard (x, y) || !inBoard (x + dx, y + dy))
			return refuse ();
		Board a = board[x, y];
		Board b = board[x + dx, y + dy];
		if (!canSwap (a) || !canSwap (b)) return refuse ();

		swapPieces (a, b);
		bool yingYang = isYingYangPair (a, b);
		if (!yingYang && !isMatchAt (a) && !isMatchAt (b)) {
			swapPieces (a, b);
			return refuse ();
		}

		if (!overridePlayerMoveCombo) currentCombo = 0;
		// The swiped piece is now on b: a line power made by this move goes there.
		swapFrom = a;
		swapTo = b;
		swapHorizontal = dx != 0;
		wc.onPlayerMove ();
		JMFRelay.onPlayerMove ();
		forEachPanel (PanelHook.PlayerMove);
		if (yingYang) fireYingYang (a, b);
		notifyBoardHasChanged ();
		return true;
	}

	bool refuse ()
	{
		audioScript.badMoveSoundFx.play ();
		return false;
	}

	bool canSwap (Board b)
	{
		return b.isFilled && b.panel.pnd.isSwitchable (b.panel) && b.piece.pd.isSwitchable ();
	}

	void swapPieces (Board a, Board b)
	{
		GamePiece pa = a.piece;
		a.setPiece (b.piece);
		b.setPiece (pa);
	}

	bool isYingYangPair (Board a, Board b)
	{
		if (!a.isFilled || !b.isFilled) return false;
		bool fiveA = a.piece.pd is SpecialFive;
		bool fiveB = b.piece.pd is SpecialFive;
		return (fiveA && (fiveB || b.piece.pd.isMatchable ())) || (fiveB && a.piece.pd.isMatchable ());
	}

	/// <summary>A Ying Yang swapped with a piece clears every piece of its colour; two clear the board.</summary>
	void fireYingYang (Board a, Board b)
	{
		if (!isYingYangPair (a, b)) return;
		Board five = (a.piece.pd is SpecialFive) ? a : b;
		Board other = (five == a) ? b : a;
		SpecialFive power = (SpecialFive)five.piece.pd;
		bool both = other.piece.pd is SpecialFive;
		int slotNum = other.piece.slotNum;
		inWave = true;
		currentCombo++;
		JMFRelay.onCombo ();
		clearPiece (five, power.scorePerCube, false);
		if (both) {
			clearPiece (other, power.scorePerCube, false);
			animScript.doAnim (animType.RAINBOW, five.arrayRef[0], five.arrayRef[1]);
			for (int x = 0; x < boardWidth; x++)
				for (int y = 0; y < boardHeight; y++)
					hitCell (x, y, power.scorePerCube);
		} else {
			power.doPower5MatchColored (five.arrayRef, true, slotNum, false);
		}
		inWave = false;
		hitThisWave.Clear ();
	}

	/// <summary>A tap on a coin pot: the player gets its coins and it leaves the board.</summary>
	public bool collectCoin (int x, int y)
	{
		if (!hasStarted || isGameOver || !inBoard (x, y)) return false;
		Board b = board[x, y];
		if (!b.isFilled || !(b.piece.pd is CoinPiece)) return false;
		Player1.addMoney (((CoinPiece)b.piece.pd).coins);
		b.removePiece ();
		animScript.doAnim (animType.CONVERTSPEC, x, y);
		audioScript.convertingSpecialFx.play ();
		notifyBoardHasChanged ();
		return true;
	}

	#endregion

	#region Matches

	bool matchable (Board b)
	{
		return b.isFilled && b.panel.pnd.isMatchable (b.panel) && b.piece.pd.isMatchable ();
	}

	/// <summary>Cells from (x, y) on in the direction (dx, dy) holding a matchable piece of that colour.</summary>
	int countColour (int x, int y, int dx, int dy, int slotNum)
	{
		int n = 0;
		for (x += dx, y += dy; inBoard (x, y) && matchable (board[x, y]) && board[x, y].piece.slotNum == slotNum; x += dx, y += dy) n++;
		return n;
	}

	bool wouldMatch (int x, int y, int slotNum)
	{
		return countColour (x, y, 1, 0, slotNum) + countColour (x, y, -1, 0, slotNum) >= 2
			|| countColour (x, y, 0, 1, slotNum) + countColour (x, y, 0, -1, slotNum) >= 2;
	}

	bool isMatchAt (Board b)
	{
		return matchable (b) && wouldMatch (b.arrayRef[0], b.arrayRef[1], b.piece.slotNum);
	}

	public bool hasMatches ()
	{
		for (int x = 0; x < boardWidth; x++)
			for (int y = 0; y < boardHeight; y++)
				if (isMatchAt (board[x, y])) return true;
		return false;
	}

	/// <summary>A colour for (x, y) that makes no run with its neighbours (random when none can).</summary>
	int colourWithoutMatch (int x, int y)
	{
		List<int> ok = new List<int> ();
		for (int c = 0; c < NumOfActiveType; c++)
			if (!wouldMatch (x, y, c)) ok.Add (c);
		return ok.Count == 0 ? ranType () : ok[Random.Range (0, ok.Count)];
	}

	/// <summary>Whether some swap the player may make would match.</summary>
	public bool hasPossibleMove ()
	{
		for (int x = 0; x < boardWidth; x++) {
			for (int y = 0; y < boardHeight; y++) {
				for (int d = 0; d < 2; d++) {
					int x2 = x + (d == 0 ? 1 : 0);
					int y2 = y + (d == 0 ? 0 : 1);
					if (!inBoard (x2, y2)) continue;
					Board a = board[x, y];
					Board b = board[x2, y2];
					if (!canSwap (a) || !canSwap (b)) continue;
					if (isYingYangPair (a, b)) return true;
					GamePiece pa = a.piece;
					a.piece = b.piece;
					b.piece = pa;
					bool match = isMatchAt (a) || isMatchAt (b);
					b.piece = a.piece;
					a.piece = pa;
					if (match) return true;
				}
			}
		}
		return false;
	}

	/// <summary>Removes the matches that stand now by giving their normal pieces other colours (no score).</summary>
	public void eliminateCurrentMatches ()
	{
		for (int tries = 0; tries < 100 && hasMatches (); tries++) {
			for (int x = 0; x < boardWidth; x++) {
				for (int y = 0; y < boardHeight; y++) {
					Board b = board[x, y];
					if (isMatchAt (b) && b.piece.pd is NormalPiece) {
						b.piece.slotNum = colourWithoutMatch (x, y);
						b.piece.dressMe ();
					}
				}
			}
		}
	}

	/// <summary>New colours for the normal pieces; specials become normal pieces unless their kind ignoreReset.</summary>
	void rerollColours ()
	{
		for (int tries = 0; tries < 100; tries++) {
			for (int x = 0; x < boardWidth; x++) {
				for (int y = 0; y < boardHeight; y++) {
					Board b = board[x, y];
					if (!b.isFilled) continue;
					PieceDefinition pd = b.piece.pd;
					if (pd is NormalPiece) {
						b.piece.slotNum = colourWithoutMatch (x, y);
						b.piece.dressMe ();
					} else if (pd.isSpecial && !pd.ignoreReset) {
						b.createObject (normalPiece, colourWithoutMatch (x, y));
					}
				}
			}
			if (!hasMatches () && hasPossibleMove ()) return;
		}
	}

	class Run
	{
		public List<Board> cells = new List<Board> ();
		public bool horizontal;
	}

	List<Run> findRuns ()
	{
		List<Run> runs = new List<Run> ();
		for (int d = 0; d < 2; d++) {
			int dx = d == 0 ? 1 : 0;
			int dy = d == 0 ? 0 : 1;
			for (int x = 0; x < boardWidth; x++) {
				for (int y = 0; y < boardHeight; y++) {
					Board b = board[x, y];
					if (!matchable (b)) continue;
					// Only from the first cell of a run.
					if (inBoard (x - dx, y - dy) && matchable (board[x - dx, y - dy]) && board[x - dx, y - dy].piece.slotNum == b.piece.slotNum) continue;
					int len = 1 + countColour (x, y, dx, dy, b.piece.slotNum);
					if (len < 3) continue;
					Run run = new Run ();
					run.horizontal = d == 0;
					for (int i = 0; i < len; i++) run.cells.Add (board[x + dx * i, y + dy * i]);
					runs.Add (run);
				}
			}
		}
		return runs;
	}

	/// <summary>
	/// One wave: every run of 3 or more is cleared and scored; a run of 4, crossing runs or a run
	/// of 5 leave their power on one piece of the group. False when there is no run.
	/// </summary>
	bool clearMatches ()
	{
		List<Run> runs = findRuns ();
		if (runs.Count == 0) return false;

		// Runs that share a cell make one group (a T or an L).
		int[] group = new int[runs.Count];
		for (int i = 0; i < runs.Count; i++) group[i] = i;
		Dictionary<Board, int> owner = new Dictionary<Board, int> ();
		for (int i = 0; i < runs.Count; i++) {
			foreach (Board c in runs[i].cells) {
				int j;
				if (owner.TryGetValue (c, out j)) {
					int from = group[i], to = group[j];
					for (int k = 0; k < runs.Count; k++) if (group[k] == from) group[k] = to;
				} else {
					owner[c] = i;
				}
			}
		}

		List<Board> toClear = new List<Board> ();
		List<int> clearScore = new List<int> ();
		List<Board> hosts = new List<Board> ();
		List<GamePiece> hostPieces = new List<GamePiece> ();
		List<PieceDefinition> powers = new List<PieceDefinition> ();
		List<int> hostScore = new List<int> ();
		for (int g = 0; g < runs.Count; g++) {
			List<Run> mine = new List<Run> ();
			for (int i = 0; i < runs.Count; i++) if (group[i] == g) mine.Add (runs[i]);
			if (mine.Count == 0) continue;

			List<Board> cells = new List<Board> ();
			Run longest = mine[0];
			bool hasH = false, hasV = false;
			Board crossing = null;
			foreach (Run r in mine) {
				if (r.cells.Count > longest.cells.Count) longest = r;
				if (r.horizontal) hasH = true; else hasV = true;
				foreach (Board c in r.cells) {
					if (cells.Contains (c)) crossing = c;
					else cells.Add (c);
				}
			}

			PieceDefinition power = null;
			if (longest.cells.Count >= 5) power = pieceManager.GetComponent<SpecialFive> ();
			else if (hasH && hasV) power = pieceManager.GetComponent<BombPiece> ();
			else if (longest.cells.Count == 4) {
				bool horizontal = longest.horizontal;
				if (cells.Contains (swapTo) || cells.Contains (swapFrom)) horizontal = swapHorizontal;
				power = horizontal ? (PieceDefinition)pieceManager.GetComponent<HorizontalPiece> () : pieceManager.GetComponent<VerticalPiece> ();
			}
			int per = power != null ? power.scorePerCube : normalPiece.scorePerCube;

			Board host = null;
			if (power != null) {
				Board[] choices = { swapTo, swapFrom, crossing, longest.cells[longest.cells.Count / 2] };
				foreach (Board c in choices)
					if (host == null && c != null && cells.Contains (c) && c.piece.pd is NormalPiece) host = c;
				foreach (Board c in cells)
					if (host == null && c.piece.pd is NormalPiece) host = c;
			}
			foreach (Board c in cells) {
				if (c == host) continue;
				toClear.Add (c);
				clearScore.Add (per);
			}
			if (host != null) {
				hosts.Add (host);
				hostPieces.Add (host.piece);
				powers.Add (power);
				hostScore.Add (per);
			}
		}

		inWave = true;
		hitThisWave.Clear ();
		currentCombo++;
		JMFRelay.onCombo ();
		for (int i = 0; i < toClear.Count; i++) {
			Board c = toClear[i];
			// A power fired earlier in this wave may have cleared it already.
			if (c.isFilled && c.piece.pd.isDestructible () && c.panel.isDestructible ()) clearPiece (c, clearScore[i], true);
		}
		for (int i = 0; i < hosts.Count; i++) {
			Board h = hosts[i];
			int slotNum = powers[i] is SpecialFive ? 0 : hostPieces[i].slotNum;
			if (h.piece == hostPieces[i]) {
				h.convertToSpecialNoDestroy (powers[i], slotNum);
				addScore (hostScore[i]);
				hitPanel (h.panel);
			} else if (h.replacementNeeded ()) {
				h.createObject (powers[i], slotNum);
			} else {
				continue;
			}
			animScript.doAnim (animType.CONVERTSPEC, h.arrayRef[0], h.arrayRef[1]);
			audioScript.convertingSpecialFx.play ();
		}
		inWave = false;
		hitThisWave.Clear ();
		return true;
	}

	#endregion

	#region Clearing

	/// <summary>Adds a gain to the score through the relay (character and skills).</summary>
	public void addScore (int gain)
	{
		if (gain > 0) score += JMFRelay.onScoreIssue (gain);
	}

	/// <summary>
	/// A power's hit on a cell: its piece is cleared if it may be, else its panel alone takes the
	/// hit (bamboo, bosses, an empty cell). Cells off the board are ignored.
	/// </summary>
	public void hitCell (int x, int y, int scoreGain)
	{
		if (!inBoard (x, y) || board == null) return;
		Board b = board[x, y];
		if (b.isFilled && b.piece.pd.isDestructible () && b.panel.isDestructible ()) clearPiece (b, scoreGain, true);
		else hitPanel (b.panel);
	}

	/// <summary>
	/// Clears the piece of a cell: score, the colour reported to the winning conditions, a hit on
	/// its panel, splash on the solid panels next to it, then (if fire) its power.
	/// </summary>
	public void clearPiece (Board b, int scoreGain, bool fire)
	{
		GamePiece p = b.piece;
		if (p == null) return;
		b.removePiece ();
		addScore (scoreGain);
		if (p.pd.isMatchable () && JMFUtils.wc != null) JMFUtils.wc.onPieceCleared (p.slotNum);
		animScript.doAnim (animType.GLOBALDESTROY, b.arrayRef[0], b.arrayRef[1]);
		hitPanel (b.panel);
		splashAround (b);
		if (fire) p.pd.onCleared (b, p);
	}

	void hitPanel (BoardPanel bp)
	{
		if (bp.pnd.isSolid (bp) && !hitThisWave.Add (bp)) return;
		bp.pnd.gotHit (bp);
	}

	void splashAround (Board b)
	{
		int x = b.arrayRef[0];
		int y = b.arrayRef[1];
		int[,] around = { { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 } };
		for (int i = 0; i < 4; i++) {
			if (!inBoard (x + around[i, 0], y + around[i, 1])) continue;
			BoardPanel n = board[x + around[i, 0], y + around[i, 1]].panel;
			if (n.pnd.isSolid (n) && hitThisWave.Add (n)) n.pnd.splashDamage (n);
		}
	}

	#endregion

	#region Gravity and refill

	void along (out int gx, out int gy)
	{
		gx = 0;
		gy = 0;
		switch (currentGravity) {
		case Gravity.UP: gy = 1; break;
		case Gravity.LEFT: gx = -1; break;
		case Gravity.RIGHT: gx = 1; break;
		default: gy = -1; break;
		}
	}

	/// <summary>The cells, the furthest along gravity first.</summary>
	List<Board> cellsAlongGravity ()
	{
		int gx, gy;
		along (out gx, out gy);
		List<Board> cells = new List<Board> ();
		// Row by row (column by column when gravity is sideways), from the end gravity pulls toward.
		bool sideways = gx != 0;
		int lines = sideways ? boardWidth : boardHeight;
		for (int i = 0; i < lines; i++) {
			int along = gx + gy > 0 ? lines - 1 - i : i;
			for (int j = 0; j < (sideways ? boardHeight : boardWidth); j++)
				cells.Add (sideways ? board[along, j] : board[j, along]);
		}
		return cells;
	}

	bool needsFill ()
	{
		for (int x = 0; x < boardWidth; x++)
			for (int y = 0; y < boardHeight; y++)
				if (board[x, y].replacementNeeded ()) return true;
		return false;
	}

	/// <summary>Lets pieces fall and new ones come in until every cell that takes a piece has one.</summary>
	void fillBoard ()
	{
		for (int guard = 0; guard < 10000; guard++) {
			if (gravityPass ()) continue;
			if (!rescueCivilians ()) return;
		}
	}

	/// <summary>
	/// Each empty cell that takes a piece takes the one against gravity from it, when that one may
	/// fall out (isStealable: a SpawnPanel feeds the cell here instead) and the cell lets it in
	/// (allowsGravity). A cell at the edge, or whose way is blocked (bamboo, a boss, a frozen or
	/// locked piece), gets a new piece. True when something moved or came in.
	/// </summary>
	bool gravityPass ()
	{
		int gx, gy;
		along (out gx, out gy);
		bool changed = false;
		foreach (Board e in cellsAlongGravity ()) {
			if (!e.replacementNeeded ()) continue;
			int nx = e.arrayRef[0] - gx;
			int ny = e.arrayRef[1] - gy;
			if (!inBoard (nx, ny)) {
				spawnPiece (e);
				changed = true;
				continue;
			}
			Board n = board[nx, ny];
			bool stealable = n.panel.pnd.isStealable (n.panel);
			if (e.isFilled) {
				changed = true;
				continue;
			}
			if (n.isFilled) {
				if (stealable && e.panel.pnd.allowsGravity (e.panel)) {
					GamePiece p = n.piece;
					n.piece = null;
					e.setPiece (p);
				} else {
					spawnPiece (e);
				}
				changed = true;
				continue;
			}
			// An empty cell that takes a piece is filled first; this one follows on the next pass.
			if (n.panel.pnd.isFillable (n.panel)) continue;
			spawnPiece (e);
			changed = true;
		}
		return changed;
	}

	void spawnPiece (Board e)
	{
		e.createObject (newPieceDefinition (), ranType ());
	}

	/// <summary>A civilian (while the battle wants them), a coin pot or a geisha by their chances, else a normal piece.</summary>
	PieceDefinition newPieceDefinition ()
	{
		WinningConditions wc = JMFUtils.wc;
		CivilianPiece civilian = pieceManager.GetComponent<CivilianPiece> ();
		if (wc != null && civilian != null && wantsCivilians (wc) && countOnBoard<CivilianPiece> () < wc.maxOnScreen
			&& civiliansSpawned < wc.numOfTreasures && Random.Range (0, 100) < wc.chanceToSpawn) {
			civiliansSpawned++;
			return civilian;
		}
		CoinPiece coin = pieceManager.GetComponent<CoinPiece> ();
		if (coin != null && coin.chance > 0 && Random.Range (0, 100) < coin.chance) return coin;
		WandererPiece geisha = pieceManager.GetComponent<WandererPiece> ();
		if (geisha != null && geisha.chance > 0 && Random.Range (0, 100) < geisha.chance) return geisha;
		return normalPiece;
	}

	bool wantsCivilians (WinningConditions wc)
	{
		return wc.forceTreasureGame || wc.gameType == WinningGroup.getTreasureGameWithMaxTime || wc.gameType == WinningGroup.getTreasureWithMaxMoves;
	}

	int countOnBoard<T> ()
	{
		int n = 0;
		for (int x = 0; x < boardWidth; x++)
			for (int y = 0; y < boardHeight; y++)
				if (board[x, y].isFilled && board[x, y].piece.pd is T) n++;
		return n;
	}

	/// <summary>Civilians on the last row along gravity or on a TreasureGoalPanel leave the board, rescued.</summary>
	bool rescueCivilians ()
	{
		int gx, gy;
		along (out gx, out gy);
		bool rescued = false;
		for (int x = 0; x < boardWidth; x++) {
			for (int y = 0; y < boardHeight; y++) {
				Board b = board[x, y];
				if (!b.isFilled || !(b.piece.pd is CivilianPiece)) continue;
				if (inBoard (x + gx, y + gy) && !(b.panel.pnd is TreasureGoalPanel)) continue;
				b.removePiece ();
				if (JMFUtils.wc != null) JMFUtils.wc.treasuresCollected++;
				animScript.doAnim (animType.TREASURECOLLECTED, x, y);
				rescued = true;
			}
		}
		return rescued;
	}

	/// <summary>
	/// Called by SpawnPanel to feed the cell (x, y). The piece is placed at once (this method is not
	/// an iterator); the routine returned only slides its object in from startOffset back. The new
	/// piece falls on to (nextX, nextY) with the next gravity pass.
	/// </summary>
	public IEnumerator spawnNew (int x, int y, Vector3 startOffset, int nextX, int nextY)
	{
		if (!inBoard (x, y) || !board[x, y].replacementNeeded ()) return slideIn (null);
		Board b = board[x, y];
		spawnPiece (b);
		if (b.piece.thisPiece != null) b.piece.thisPiece.transform.position = b.position - startOffset;
		return slideIn (b.piece);
	}

	IEnumerator slideIn (GamePiece p)
	{
		yield return null;
		if (p != null && p.master != null && p.thisPiece != null) p.thisPiece.transform.position = p.master.position;
	}

	#endregion

	#region Resolving

	/// <summary>Starts a resolve (fall, refill, matches) after a change made from outside; one at a time, none once the battle is over.</summary>
	public void notifyBoardHasChanged ()
	{
		if (!hasStarted || isGameOver) return;
		if (!inWave) hitThisWave.Clear ();
		if (resolving) return;
		resolving = true;
		StartCoroutine (resolve ());
	}

	IEnumerator resolve ()
	{
		while (true) {
			yield return new WaitForSeconds (waveTime);
			fillBoard ();
			bool cleared = clearMatches ();
			swapFrom = null;
			swapTo = null;
			if (cleared) continue;

			// Settled.
			JMFRelay.onComboEnd ();
			currentCombo = 0;
			JMFRelay.onBoardStabilize ();
			forEachPanel (PanelHook.BoardStabilize);
			if (JMFUtils.wc != null) JMFUtils.wc.onBoardSettled ();
			// The settle hooks (enemies, skills) may have changed the board; once the battle is over nothing more counts.
			if (!isGameOver && (needsFill () || hasMatches ())) continue;
			break;
		}
		resolving = false;
		checkPossibleMoves ();
	}

	/// <summary>True once onNoMoreMoves was raised for a board that was not re-rolled, until a move is found again.</summary>
	bool noMoreMovesRaised;

	void checkPossibleMoves ()
	{
		if (isGameOver) return;
		isCheckingPossibleMoves = true;
		if (hasPossibleMove ()) noMoreMovesRaised = false;
		else if (!noMoreMovesRaised) {
			JMFRelay.onNoMoreMoves ();
			if (allowReset && !isGameOver) {
				animScript.doAnim (animType.NOMOREMOVES, 0, 0);
				rerollColours ();
				JMFRelay.onBoardReset ();
			} else noMoreMovesRaised = true;
			if (needsFill () || hasMatches ()) notifyBoardHasChanged ();
		}
		isCheckingPossibleMoves = false;
	}

	enum PanelHook { GameStart, PlayerMove, BoardStabilize }

	/// <summary>Runs a panel hook once per cell, on the cells and kinds as they are before the first call.</summary>
	void forEachPanel (PanelHook hook)
	{
		List<BoardPanel> panels = new List<BoardPanel> ();
		List<PanelDefinition> kinds = new List<PanelDefinition> ();
		for (int x = 0; x < boardWidth; x++) {
			for (int y = 0; y < boardHeight; y++) {
				panels.Add (board[x, y].panel);
				kinds.Add (board[x, y].panel.pnd);
			}
		}
		for (int i = 0; i < panels.Count; i++) {
			if (kinds[i] == null) continue;
			if (hook == PanelHook.GameStart) kinds[i].onGameStart (panels[i].master);
			else if (hook == PanelHook.PlayerMove) kinds[i].onPlayerMove (panels[i]);
			else kinds[i].onBoardStabilize (panels[i]);
		}
	}

	#endregion
}
