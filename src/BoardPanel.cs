using UnityEngine;

/// <summary>
/// The panel under one cell: its kind (a PanelDefinition shared by every cell of that kind) and
/// its own durability.
/// </summary>
public class BoardPanel
{
	public Board master;
	public PanelDefinition pnd;
	public int durability;

	public BoardPanel (Board master)
	{
		this.master = master;
	}

	/// <summary>
	/// Stores the kind and durability first, so the kind's onPanelCreate can read them. A kind that
	/// holds no piece drops the cell's piece.
	/// </summary>
	public void setType (PanelDefinition pnd, int durability)
	{
		this.pnd = pnd;
		this.durability = durability;
		if (master.isFilled && !pnd.isFillable (this)) master.removePiece ();
		pnd.onPanelCreate (this);
		// A cell opened again (a broken rock, a dead minion) is filled by the next resolve.
		if (master.gm.hasStarted && master.replacementNeeded ()) master.gm.notifyBoardHasChanged ();
	}

	public bool isDestructible ()
	{
		return pnd.isDestructible (this);
	}
}
