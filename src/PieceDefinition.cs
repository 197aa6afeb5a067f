using UnityEngine;

/// <summary>
/// A kind of piece: one component on GameManager.pieceManager, shared by every piece of that
/// kind. Each kind derives straight from this class, so GetComponent of one kind never finds
/// another.
/// </summary>
public abstract class PieceDefinition : MonoBehaviour
{
	public bool isSpecial;
	/// <summary>A special of this kind stays through the no-more-moves re-roll.</summary>
	public bool ignoreReset;
	/// <summary>Score for each piece cleared by this kind's power (or by a match that makes it).</summary>
	public int scorePerCube = 10;

	protected GameManager gm { get { return JMFUtils.gm; } }

	/// <summary>Has a colour and takes part in runs.</summary>
	public virtual bool isMatchable ()
	{
		return true;
	}

	/// <summary>The player may swap it.</summary>
	public virtual bool isSwitchable ()
	{
		return true;
	}

	/// <summary>A power (or an item) may clear it.</summary>
	public virtual bool isDestructible ()
	{
		return true;
	}

	public virtual string spriteName (int slotNum)
	{
		return "piece-" + slotNum;
	}

	/// <summary>Called after the piece has been cleared from cell b: a power fires here.</summary>
	public virtual void onCleared (Board b, GamePiece piece)
	{
	}
}

/// <summary>The plain coloured piece (pieceTypes[0]). scorePerCube is the score of a match of 3.</summary>
public class NormalPiece : PieceDefinition
{
}

/// <summary>Line power: clears its row when it fires.</summary>
public class HorizontalPiece : PieceDefinition
{
	public HorizontalPiece ()
	{
		isSpecial = true;
		scorePerCube = 20;
	}

	public override string spriteName (int slotNum)
	{
		return "horizontal-" + slotNum;
	}

	public override void onCleared (Board b, GamePiece piece)
	{
		doPowerHorizontal (b.arrayRef);
	}

	public void doPowerHorizontal (int[] arrayRef)
	{
		int y = arrayRef[1];
		gm.animScript.doAnim (animType.ARROWH, arrayRef[0], y);
		for (int x = 0; x < gm.boardWidth; x++) gm.hitCell (x, y, scorePerCube);
		gm.notifyBoardHasChanged ();
	}
}

/// <summary>Line power: clears its column when it fires.</summary>
public class VerticalPiece : PieceDefinition
{
	public VerticalPiece ()
	{
		isSpecial = true;
		scorePerCube = 20;
	}

	public override string spriteName (int slotNum)
	{
		return "vertical-" + slotNum;
	}

	public override void onCleared (Board b, GamePiece piece)
	{
		doPowerVertical (b.arrayRef);
	}

	public void doPowerVertical (int[] arrayRef)
	{
		int x = arrayRef[0];
		gm.animScript.doAnim (animType.ARROWV, x, arrayRef[1]);
		for (int y = 0; y < gm.boardHeight; y++) gm.hitCell (x, y, scorePerCube);
		gm.notifyBoardHasChanged ();
	}
}

/// <summary>The T (or L) power: clears the 3x3 square round it when it fires.</summary>
public class BombPiece : PieceDefinition
{
	public BombPiece ()
	{
		isSpecial = true;
		scorePerCube = 30;
	}

	public override string spriteName (int slotNum)
	{
		return "bomb-" + slotNum;
	}

	public override void onCleared (Board b, GamePiece piece)
	{
		doPowerTMatch (b.arrayRef);
	}

	public void doPowerTMatch (int[] arrayRef)
	{
		int cx = arrayRef[0];
		int cy = arrayRef[1];
		gm.animScript.doAnim (animType.BOMB, cx, cy);
		for (int x = cx - 1; x <= cx + 1; x++)
			for (int y = cy - 1; y <= cy + 1; y++)
				gm.hitCell (x, y, scorePerCube);
		gm.notifyBoardHasChanged ();
	}
}

/// <summary>
/// The Ying Yang (a run of 5). It has no colour: swapped with a piece it clears every piece of
/// that piece's colour; cleared by another power it clears a random colour.
/// </summary>
public class SpecialFive : PieceDefinition
{
	public SpecialFive ()
	{
		isSpecial = true;
		scorePerCube = 50;
	}

	public override bool isMatchable ()
	{
		return false;
	}

	public override string spriteName (int slotNum)
	{
		return "yingyang";
	}

	public override void onCleared (Board b, GamePiece piece)
	{
		doPower5MatchColored (b.arrayRef, true, gm.ranType (), false);
	}

	/// <summary>Clears every piece of the colour of the piece at that cell (a random colour if it has none).</summary>
	public void doPower5Match (int[] arrayRef)
	{
		Board b = gm.board[arrayRef[0], arrayRef[1]];
		int slotNum = (b.isFilled && b.piece.pd.isMatchable ()) ? b.piece.slotNum : gm.ranType ();
		doPower5MatchColored (arrayRef, true, slotNum, false);
	}

	/// <summary>
	/// Clears every coloured piece of slotNum (its specials fire). showEffect plays the RAINBOW
	/// effect at the cell; hitOrigin also hits the cell itself whatever it holds.
	/// </summary>
	public void doPower5MatchColored (int[] arrayRef, bool showEffect, int slotNum, bool hitOrigin)
	{
		if (showEffect) gm.animScript.doAnim (animType.RAINBOW, arrayRef[0], arrayRef[1]);
		if (hitOrigin) gm.hitCell (arrayRef[0], arrayRef[1], scorePerCube);
		for (int x = 0; x < gm.boardWidth; x++) {
			for (int y = 0; y < gm.boardHeight; y++) {
				Board b = gm.board[x, y];
				// Checked at the time of the hit: a chained power may have cleared it already.
				if (b.isFilled && b.piece.pd.isMatchable () && b.piece.slotNum == slotNum)
					gm.hitCell (x, y, scorePerCube);
			}
		}
		gm.notifyBoardHasChanged ();
	}
}

/// <summary>Only what NonResetPower sets; nothing makes or fires one.</summary>
public class SpecialSix : PieceDefinition
{
	public SpecialSix ()
	{
		isSpecial = true;
		scorePerCube = 60;
	}

	public override bool isMatchable ()
	{
		return false;
	}

	public override string spriteName (int slotNum)
	{
		return "special6";
	}
}

/// <summary>A coin pot: chance is the percent chance that a new piece is one; a tap collects it.</summary>
public class CoinPiece : PieceDefinition
{
	public int chance = 0;
	public int coins = 10;

	public CoinPiece ()
	{
		scorePerCube = 0;
	}

	public override bool isMatchable ()
	{
		return false;
	}

	public override string spriteName (int slotNum)
	{
		return "coinpot";
	}
}

/// <summary>
/// A geisha: takes a cell, is neither matched nor swapped, falls with gravity, and goes only by a
/// power or by GamePiece.destroy. chance: the percent chance that a new piece is one.
/// </summary>
public class WandererPiece : PieceDefinition
{
	public int chance = 0;

	public WandererPiece ()
	{
		scorePerCube = 0;
	}

	public override bool isMatchable ()
	{
		return false;
	}

	public override bool isSwitchable ()
	{
		return false;
	}

	public override string spriteName (int slotNum)
	{
		return "geisha";
	}
}

/// <summary>
/// A civilian of the rescue battles: not matched, not hurt by powers; rescued when it reaches the
/// last row along gravity or a TreasureGoalPanel.
/// </summary>
public class CivilianPiece : PieceDefinition
{
	public CivilianPiece ()
	{
		scorePerCube = 0;
	}

	public override bool isMatchable ()
	{
		return false;
	}

	public override bool isDestructible ()
	{
		return false;
	}

	public override string spriteName (int slotNum)
	{
		return "civilian";
	}
}
