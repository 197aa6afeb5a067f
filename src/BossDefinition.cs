/*
 * Turn logic for a boss. Separate move and attack countdowns drop by one on each performAction
 * call; when one reaches zero it fires and is redrawn from its min..max range. A move either
 * teleports to a random valid 2x2 spot or steps one cell in a random direction, resetting the old
 * cells and re-claiming new ones through Boss.syncPosition. An attack runs up to numberOfActs
 * random effects chosen from the enabled flags, each turning one random basic cell into an
 * obstacle. board, target, bossRef and bp are set by performAction and read by every helper, so
 * the helpers only work after it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;

[System.Serializable]
public class BossDefinition : System.ICloneable {

	public bool canMove = false;
	public bool canTeleport = false;
	/// <summary>
	/// Stays 0 until init runs; from 0 the first decrement gives -1, which never matches the zero
	/// check in performAction.
	/// </summary>
	private int turnsBeforeMoving = 0;
	public int minTurnToMove = 2;
	public int maxTurnToMove = 4;
	
	public bool canAttack = true;
	public bool causesBamboo = false;
	public bool causesIce = false;
	public bool causesLock = false;
	public bool causesTrap = false;
	public bool causesMinions = false;
	public bool causesGravity = false;

	public int bambooStrength = 1;
	public int iceStrength = 1;
	public int lockStrength = 1;
	public int trapStrength = 1;
	public int minionStrength = 1;
	private int turnsBeforeAct = 0;
	public int minTurnToAct  = 2;
	public int maxTurnToAct  = 4;
	public int numberOfActs= 3;
	public int hpMax = 30;
	public bool retireOnKill = true;

	const string animPoolName = "Particles";

	
	/// <summary>
	/// Shared working state: board is the boss's master cell at the start of the call, target the
	/// last chosen destination.
	/// </summary>
	Board board;
	Board target;
	Boss bossRef;
	bool moved = false;
	BossPanel bp;

	List<System.Action>funcs = new List<System.Action>();
	List<System.Action>moveList= new List<System.Action>();
	
	GameManager gm{get{return JMFUtils.gm;}}
	
	/// <summary>
	/// MemberwiseClone is shallow, so a clone shares the funcs and moveList lists with its source.
	/// </summary>
	public object Clone(){
		BossDefinition bd = (BossDefinition)this.MemberwiseClone();
		return bd;
	}
	public void init(){
		// Random.Range with ints excludes its upper bound, hence the +1: min 2 and max 4 yields 2,
		// 3 or 4.
		turnsBeforeMoving = UnityEngine.Random.Range(minTurnToMove, maxTurnToMove + 1);
		turnsBeforeAct = UnityEngine.Random.Range(minTurnToAct, maxTurnToAct + 1);
	}

	public bool performAction(Board inBoard, BossPanel inBp, Boss _bossRef){
		// Returns early without touching either countdown, so timers freeze while the game is over
		// or the boss has no HP.
		if(JMFUtils.gm.isGameOver || _bossRef.currentHp <= 0)
			return false;
		
		board = inBoard;
		bp = inBp;
		bossRef = _bossRef;
		
		if(canMove || canTeleport) {
			turnsBeforeMoving--;
			// A countdown drawn as 3 fires on the third call, then is redrawn.
			if(turnsBeforeMoving == 0) {
				moveSomewhere();
				turnsBeforeMoving = UnityEngine.Random.Range(minTurnToMove, maxTurnToMove + 1);
			}
		}
		
		if(canAttack) {
			turnsBeforeAct--;
			if(turnsBeforeAct == 0) {
				actSomething();
				turnsBeforeAct = UnityEngine.Random.Range(minTurnToAct, maxTurnToAct + 1);
			}
		}
		return true;
	}
	
	/// <summary>
	/// Teleport wins when both flags are set. Up to 999 random spots are tried; if none passes
	/// verifyTargetPlace, target stays null and nothing moves.
	/// </summary>
	void moveSomewhere(){
		target = null;
		
		
		moved = false;
		int tries = 0;
		if(canTeleport){
			while(tries < 999){
				tries++;
				int randX = UnityEngine.Random.Range(0, gm.boardWidth);
				int randY = UnityEngine.Random.Range(0, gm.boardHeight);
				
				if(verifyTargetPlace(randX,randY)){
					target = gm.board[randX,randY];
					break;
				}
			}
		} else if(canMove) {
			moveList.Clear();
			
			moveList.Add(moveLeft);
			moveList.Add(moveRight);
			moveList.Add(moveUp);
			moveList.Add(moveDown);
			
			// Each move method removes itself from moveList, so at most four directions are tried
			// and the loop ends even if none succeeds.
			while(moveList.Count > 0 && !moved) {
				int p = UnityEngine.Random.Range(0, moveList.Count);
				
				moveList[p].Invoke();
			}
		}
		
		if(target != null){
			if(bp.bossMoveAnim != null)
				PoolManager.Pools[animPoolName].Spawn(bp.bossMoveAnim.transform, bossRef.bossGo.transform.position + new Vector3(0f,0f,-10f),Quaternion.identity);

			// Old cells are reset before the target is retyped because a one-step move overlaps
			// the old block; the reverse order would wipe the newly claimed cells.
			killOldPosition();
			bossRef.bpRef = target.panel;
			target.panel.setType(gm.panelManager.GetComponent<BossPanel>(), -1);
			bossRef.syncPosition();
			gm.audioScript.bossMoveFx.play();

			if(bp.bossMoveAnim != null)
				PoolManager.Pools[animPoolName].Spawn(bp.bossMoveAnim.transform,  bossRef.bossGo.transform.position + new Vector3(0f,0f,-10f),Quaternion.identity);
		}
	}
	
	private void moveLeft(){
		int x = board.arrayRef[0];
		int y = board.arrayRef[1];
		
		if(verifyTargetPlace(x-1, y)){
			target = gm.board[x-1, y];
			moved = true;
		}
		
		moveList.Remove(moveLeft);
	}
	
	private void moveRight(){
		int x = board.arrayRef[0];
		int y = board.arrayRef[1];
		
		if(verifyTargetPlace(x+1, y)){
			target = gm.board[x+1, y];
			moved =true;
		}
		
		moveList.Remove(moveRight);
	}
	
	private void moveUp(){
		int x = board.arrayRef[0];
		int y = board.arrayRef[1];
		
		if(verifyTargetPlace(x, y+1)){
			target = gm.board[x, y+1];
			moved =true;
		}
		
		moveList.Remove(moveUp);
	}
	
	private void moveDown(){
		int x = board.arrayRef[0];
		int y = board.arrayRef[1];

		if(verifyTargetPlace(x, y-1)){
			target = gm.board[x, y-1];
			moved =true;
		}
		
		moveList.Remove(moveDown);
	}
	
	/// <summary>
	/// (x,y) is the lower-left corner of a 2x2 block; x+1 equal to boardWidth is rejected because
	/// the block would leave the board. With width 8, x from 0 to 6 passes.
	/// </summary>
	private bool verifyTargetPlace(int x, int y){
		if(x < 0 || y < 0 || x+1== gm.boardWidth || y+1== gm.boardHeight)
			return false;
	
		if(isBadPanel(gm.board[x, y].panel))
			return false;
		
		if(isBadPanel(gm.board[x+1, y].panel))
			return false;
		
		if(isBadPanel(gm.board[x, y+1].panel))
			return false;
		
		if(isBadPanel(gm.board[x+1, y+1].panel))
			return false;
		
		return true;
	}

	/// <summary>
	/// A cell is acceptable if it is a basic panel or already one of this boss's cells, which lets
	/// a one-step move overlap its own footprint.
	/// </summary>
	bool isBadPanel(BoardPanel panel){
		if(panel.pnd as BasicPanel)
			return false;
		if(bossRef.panels.Contains(panel))
			return false;

		return true;
	}

	/// <summary>
	/// Uses board, which is still the pre-move master, so the four old cells are reset.
	/// </summary>
	void killOldPosition(){
		int x = board.arrayRef[0];
		int y = board.arrayRef[1];
		
		gm.board[x,y].panel.setType(gm.panelManager.GetComponent<BasicPanel>(),0);
		gm.board[x+1,y].panel.setType(gm.panelManager.GetComponent<BasicPanel>(),0);
		gm.board[x,y+1].panel.setType(gm.panelManager.GetComponent<BasicPanel>(),0);
		gm.board[x+1,y+1].panel.setType(gm.panelManager.GetComponent<BasicPanel>(),0);

		gm.notifyBoardHasChanged();
	}
	
	
	/// <summary>
	/// Effects are picked with replacement, so with bamboo and ice enabled and numberOfActs 3 the
	/// same effect can fire several times. A numberOfActs of 0 skips the loop, and the sound and
	/// animation play once if any effect is enabled.
	/// </summary>
	void actSomething(){
		int i = 0;
		
		funcs.Clear();

		if(causesBamboo)
			funcs.Add(causeBamboo);
		if(causesIce)
			funcs.Add(causeIce);
		if(causesLock)
			funcs.Add(causeLock);
		if(causesTrap)
			funcs.Add(causeTrap);
		if(causesMinions)
			funcs.Add(causeMinion);
		if(causesGravity)
			funcs.Add(causeGravity);

		if(funcs.Count > 0) {
			gm.audioScript.bossActFx.play();
			if(bp.bossAttackAnim != null)
				PoolManager.Pools[animPoolName].Spawn(bp.bossAttackAnim.transform,  bossRef.bossGo.transform.position+ new Vector3(0f,0f,-20f),Quaternion.identity);

		}
		while(i != numberOfActs && funcs.Count > 0){
			int p = UnityEngine.Random.Range(0, funcs.Count);
			
			funcs[p].Invoke();
			
			i += 1;
		}
	}

	void causeBamboo(){
		// Strengths are shifted down by one, so bambooStrength 1 passes 0; causeMinion passes
		// minionStrength unshifted.
		causePanelChange(gm.panelManager.GetComponent<RockPanel>(), bambooStrength-1);
	}
	
	void causeIce(){
		causePanelChange(gm.panelManager.GetComponent<FrostPanel>(), iceStrength-1);
	}
	
	void causeLock(){
		causePanelChange(gm.panelManager.GetComponent<LockedPanel>(), lockStrength-1);
	}
	
	void causeMinion(){
		causePanelChange(gm.panelManager.GetComponent<MinionPanel>(), minionStrength);
	}
	
	void causeTrap(){
		causePanelChange(gm.panelManager.GetComponent<TrapPanel>(), trapStrength-1);
	}
	
	
	/// <summary>
	/// Takes the first basic cell found among up to 999 random tries and stops there even if the
	/// attack is resisted; if none is found, nothing happens.
	/// </summary>
	void causePanelChange(PanelDefinition pd, int strength){
		for(int i = 0; i < 999; i += 1){
			int x = UnityEngine.Random.Range(0, gm.boardWidth);
			int y = UnityEngine.Random.Range(0, gm.boardHeight);
			
			if(gm.board[x,y].panel.pnd as BasicPanel){
				if(Player1.resistedAttack)
					gm.animScript.doAnim(animType.RESISTATTACK, x,y);
				else {
					gm.board[x, y].panel.setType(pd, strength);
					if(bp.bossActAnim != null)
						PoolManager.Pools[animPoolName].Spawn(bp.bossActAnim.transform,  gm.board[x,y].position + new Vector3(0f,0f,-10f), Quaternion.identity);
					// target keeps the last move's destination, or is null if the last move found
					// no spot, so the report uses the master cell in that case.
					if(target != null)
						JMFRelay.onEnemyAttack(target,x,y);
					else
						JMFRelay.onEnemyAttack(board,x,y);
				}
				break;
			}
		}
	}
	
	void causeGravity() {
		// Delegate equality compares target and method, so this removes the stored entry and
		// gravity can fire at most once per actSomething call.
		funcs.Remove(new Action(causeGravity));
		
		// Random.Range(0, 4) yields 0 to 3, cast to Gravity.
		gm.currentGravity = (Gravity)UnityEngine.Random.Range(0, 4);
		
		Utils.toast("Gravity changed to " + gm.currentGravity.ToString() + "!");
	}
}
