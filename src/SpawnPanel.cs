/*
 * A board panel that neither matches, moves, falls nor fills, and reports no hits. It spawns new
 * pieces from inside isStealable: when its own cell is empty, it checks the cell one step in the
 * gravity direction. If that cell needs a replacement, it starts the game manager's spawnNew
 * coroutine on this component. The hook always returns false, so the panel itself is never stolen
 * from.
 */
using UnityEngine;

[AddComponentMenu ("JMF/Panels/SpawnPanel")]
public class SpawnPanel : PanelDefinition {


	#region Warning Suppressions

	public override void onGameStart (Board board)
	{
	}
	
	
	public override void onPanelCreate(BoardPanel bp){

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
		return false;
	}

	public override bool splashDamage(BoardPanel bp)
	{
		return false;
	}

	public override bool allowsGravity (BoardPanel bp)
	{
		return false;
	}

	public override bool isMatchable (BoardPanel bp)
	{
		return false;
	}

	public override bool isSwitchable (BoardPanel bp)
	{ 
		return false;
	}

	public override bool isDestructible (BoardPanel bp)
	{
		return true;
	}

	public override bool isStealable (BoardPanel bp)
	{ 
		// Only an empty spawn cell triggers spawning.
		if(!bp.master.isFilled){
			int xMove, yMove;
			int newX,newY;
			Vector3 newTarget;
			GameManager gameManagerRef = JMFUtils.gm;
			// Example, downward gravity at cell (3,5): it checks (3,4), moves by (0,-size,0) and
			// passes (3,3) as the next target. The default case covers DOWN and any unlisted
			// gravity.
			switch (gameManagerRef.currentGravity) {
			default:
				newTarget = new Vector3(0f,-gameManagerRef.size,0f);
				xMove = bp.master.arrayRef[0];
				yMove = bp.master.arrayRef[1]-1;
				newX = xMove;
				newY = yMove-1;
				break;
			case Gravity.UP:
				newTarget = new Vector3(0f,gameManagerRef.size,0f);
				xMove = bp.master.arrayRef[0];
				yMove = bp.master.arrayRef[1]+1;
				newX = xMove;
				newY = yMove+1;
				break;
			case Gravity.LEFT:
				newTarget = new Vector3(-gameManagerRef.size,0f,0f);
				xMove = bp.master.arrayRef[0]-1;
				yMove = bp.master.arrayRef[1];
				newX = xMove-1;
				newY = yMove;
				break;
			case Gravity.RIGHT: 
				newTarget = new Vector3(gameManagerRef.size,0f,0f);
				xMove = bp.master.arrayRef[0]+1;
				yMove = bp.master.arrayRef[1];
				newX = xMove+1;
				newY = yMove;
				break;
			}

			if(gameManagerRef.board[xMove,yMove].replacementNeeded())
			{
				// The coroutine runs on this component, so it stops if this component's object is
				// disabled or destroyed.
				StartCoroutine(gameManagerRef.spawnNew(xMove, yMove, newTarget, newX, newY));
			}
		}
		return false;
	}

	public override bool isFillable (BoardPanel bp)
	{ 
		return false; 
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
