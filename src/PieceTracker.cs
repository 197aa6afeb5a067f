using UnityEngine;

/// <summary>
/// Takes the player's touch on a cell: on each piece's object, and on minion faces (which can't be
/// dragged). The host calls swipe and tap.
/// </summary>
public class PieceTracker : MonoBehaviour
{
	public bool canBeDragged = true;
	/// <summary>{x, y} of the cell (the cell's own arrayRef).</summary>
	public int[] boardPosition;

	/// <summary>A swipe toward the neighbouring cell (dx, dy): asks the GameManager for that swap.</summary>
	public bool swipe (int dx, int dy)
	{
		if (!canBeDragged || boardPosition == null || JMFUtils.gm == null) return false;
		return JMFUtils.gm.swapRequest (boardPosition[0], boardPosition[1], dx, dy);
	}

	/// <summary>A tap: runs the selected targeted item on this cell, or collects a coin pot.</summary>
	public void tap ()
	{
		if (boardPosition == null || JMFUtils.gm == null) return;
		int x = boardPosition[0];
		int y = boardPosition[1];
		if (JMFItem.selected != null && !JMFItem.selected.thisItem.isDirectUsage) {
			// As ItemUse.clickedThis: no boost before the start or after the end.
			if (!JMFUtils.gm.isGameOver && JMFUtils.wc.isItemUsable) JMFItem.selected.thisItem.execute (x, y);
			return;
		}
		JMFUtils.gm.collectCoin (x, y);
	}
}
