using UnityEngine;

/// <summary>
/// A piece on the board: its definition, its colour slot and its object (a tk2dSprite and a
/// PieceTracker).
/// </summary>
public class GamePiece
{
	public PieceDefinition pd;
	public int slotNum;
	/// <summary>The cell holding the piece; null once it has left the board.</summary>
	public Board master;
	public GameObject thisPiece;
	tk2dSprite sprite;
	PieceTracker tracker;

	public GamePiece (PieceDefinition pd, int slotNum)
	{
		this.pd = pd;
		this.slotNum = slotNum;
	}

	/// <summary>Makes the object if it has none yet, puts it on its cell and dresses it.</summary>
	public void init ()
	{
		if (thisPiece == null) {
			thisPiece = new GameObject ("Piece");
			GameManager gm = JMFUtils.gm;
			if (gm != null) {
				thisPiece.transform.parent = gm.transform;
				JMFUtils.autoScalePadded (thisPiece);
			}
			sprite = thisPiece.AddComponent<tk2dSprite> ();
			tracker = thisPiece.AddComponent<PieceTracker> ();
		}
		place ();
		dressMe ();
	}

	/// <summary>Shows the sprite of its definition and colour.</summary>
	public void dressMe ()
	{
		if (sprite != null) sprite.SetSprite (pd.spriteName (slotNum));
	}

	/// <summary>Takes the piece off its cell (no score, no power) and lets the board refill.</summary>
	public void destroy ()
	{
		if (master != null) {
			Board cell = master;
			if (cell.piece == this) cell.removePiece ();
		}
		destroyObject ();
		if (JMFUtils.gm != null) JMFUtils.gm.notifyBoardHasChanged ();
	}

	public void place ()
	{
		if (thisPiece == null || master == null) return;
		thisPiece.transform.position = master.position;
		tracker.boardPosition = master.arrayRef;
	}

	public void destroyObject ()
	{
		if (thisPiece != null) Object.Destroy (thisPiece);
		thisPiece = null;
	}
}
