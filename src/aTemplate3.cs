/*
 * A panel type that takes part in normal play: it falls with gravity, can be matched, switched,
 * destroyed, stolen from and filled, and is not solid. Splash damage does not affect it. A direct
 * hit lowers its durability by one. Most lifecycle hooks do nothing.
 */
using UnityEngine;

public class aTemplate3 : PanelDefinition {


	#region Warning Suppressions
	
	public override void onGameStart (Board board)
	{
	}
	
	
	public override void onPanelCreate(BoardPanel bp)
	{

	}
	
	public override void onPanelDestroy (BoardPanel bp)
	{

	}
	
	public override void onPlayerMove(BoardPanel bp)
	{
		
	}
	
	public override void onBoardStabilize (BoardPanel bp)
	{

	}

	public override bool gotHit (BoardPanel bp)
	{
		// The base behaviour runs first; then the (empty) effects play, one durability point is
		// removed, and true reports that the hit landed.
		base.gotHit(bp);
		playAudioVisuals(bp);
		bp.durability--;
		return true;
	}

	public override bool splashDamage(BoardPanel bp)
	{
		return false;
	}

	public override bool allowsGravity (BoardPanel bp)
	{
		return true;
	}

	public override bool isMatchable (BoardPanel bp)
	{
		return true;
	}
	
	public override bool isSwitchable (BoardPanel bp)
	{ 
		return true;
	}
	
	public override bool isDestructible (BoardPanel bp)
	{
		return true;
	}
	
	public override bool isStealable (BoardPanel bp)
	{ 
		return true;
	}
	
	public override bool isFillable (BoardPanel bp)
	{ 
		return true;
	}

	public override bool isSolid (BoardPanel bp)
	{ 
		return false;
	}

	public override void playAudioVisuals (BoardPanel bp)
	{
	}

	#endregion
}
