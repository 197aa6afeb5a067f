using UnityEngine;

/// <summary>
/// One cell of the board: where it is, its panel and the piece it holds (if any).
/// </summary>
public class Board
{
	public GameManager gm;
	/// <summary>{x, y}; the same array is handed to the trackers of the pieces on this cell.</summary>
	public int[] arrayRef;
	public Vector3 position;
	public BoardPanel panel;
	public GamePiece piece;

	public bool isFilled { get { return piece != null; } }

	public Board (GameManager gm, int x, int y)
	{
		this.gm = gm;
		arrayRef = new int[] { x, y };
		position = gm.transform.position + new Vector3 (x * gm.size, y * gm.size, 0f);
		panel = new BoardPanel (this);
	}

	/// <summary>Turns the piece into that power, keeping its colour.</summary>
	public void convertToSpecial (PieceDefinition pd)
	{
		if (isFilled) convertToSpecial (pd, piece.slotNum);
	}

	/// <summary>Replaces the piece with a new one of that power and colour; nothing is fired or scored.</summary>
	public void convertToSpecial (PieceDefinition pd, int slotNum)
	{
		if (isFilled) createObject (pd, slotNum);
	}

	/// <summary>As convertToSpecial, but the piece keeps its object.</summary>
	public void convertToSpecialNoDestroy (PieceDefinition pd, int slotNum)
	{
		if (!isFilled) return;
		piece.pd = pd;
		piece.slotNum = slotNum;
		piece.dressMe ();
	}

	/// <summary>Clears the piece as a match would: score, panel hit, splash and its power.</summary>
	public void destroyBox ()
	{
		if (isFilled) gm.clearPiece (this, gm.pieceManager.GetComponent<NormalPiece> ().scorePerCube, true);
	}

	/// <summary>Puts a new piece here (the old one, if any, goes without effect).</summary>
	public void createObject (PieceDefinition pd, int slotNum)
	{
		removePiece ();
		setPiece (new GamePiece (pd, slotNum));
		piece.init ();
	}

	/// <summary>Replaces the piece; a cell that takes no piece is left alone.</summary>
	public void reset (PieceDefinition pd, int slotNum)
	{
		if (panel.pnd == null || !panel.pnd.isFillable (panel)) return;
		createObject (pd, slotNum);
	}

	/// <summary>True for an empty cell that takes a piece.</summary>
	public bool replacementNeeded ()
	{
		return !isFilled && panel.pnd != null && panel.pnd.isFillable (panel);
	}

	/// <summary>Takes the piece off the board without any effect.</summary>
	public void removePiece ()
	{
		if (piece == null) return;
		GamePiece p = piece;
		piece = null;
		p.master = null;
		p.destroyObject ();
	}

	public void setPiece (GamePiece p)
	{
		piece = p;
		p.master = this;
		p.place ();
	}
}
