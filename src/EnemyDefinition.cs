/*
 * Turn logic for a single-cell minion, using the same countdown scheme as the boss. A move steps
 * onto a basic neighbour or teleports to any basic cell, carrying the minion's panel type and
 * durability over and resetting the old cell. After a move it can chainAttack, which turns the
 * cell just left into an obstacle. The attack countdown ticks only when canActWithoutMoving is
 * set, and then works like the boss's, hitting random basic cells. performAction reports whether
 * either countdown fired.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;

[System.Serializable]
public class EnemyDefinition : System.ICloneable {

	public bool canMove = false;
	public bool canTeleport = false;
	private int turnsBeforeMoving = 0;
	public int minTurnToMove = 2;
	public int maxTurnToMove = 4;
	/// <summary>
	/// When set, a successful move is followed by chainAttack on the vacated cell.
	/// </summary>
	public bool attackAfterMove = true;
	
	public bool canAttack = false;
	public bool causesBamboo = false;
	public bool causesIce = false;
	public bool causesLock = false;
	public bool causesMinions = false;
	public bool causesTraps = false;
	public bool causesGravity = false;

	public int bambooStrength = 1;
	public int iceStrength = 1;
	public int lockStrength = 1;
	public int minionStrength = 1;
	public int trapStrength = 1;
	private int turnsBeforeAct = 0;
	public int minTurnToAct  = 2;
	public int maxTurnToAct  = 4;
	public int numberOfActs= 3;
	/// <summary>
	/// Without it the attack countdown never ticks, so attacks happen only through chainAttack
	/// after a move.
	/// </summary>
	public bool canActWithoutMoving = false;

	const string animPoolName = "Particles";

	Board board;
	Board target;
	Minion minionRef;
	bool moved = false;

	List<System.Action>funcs = new List<System.Action>();
	List<System.Action>moveList= new List<System.Action>();

	GameManager gm{get{return JMFUtils.gm;}}
	
	public object Clone(){
		EnemyDefinition ed = (EnemyDefinition)this.MemberwiseClone();
		return ed;
	}
	public void init(){
		turnsBeforeMoving = UnityEngine.Random.Range(minTurnToMove, maxTurnToMove + 1);
		turnsBeforeAct = UnityEngine.Random.Range(minTurnToAct, maxTurnToAct + 1);
	}
	
	/// <summary>
	/// wasAbleToMove becomes true whenever a countdown fires, even if the move found no target.
	/// </summary>
	public bool performAction(Minion minion){
		bool wasAbleToMove = false;
		if(JMFUtils.gm.isGameOver || minion.isDead)
			return false;
		minionRef = minion;
		// Read before any move, so board is the minion's cell at the start of the call for every
		// helper below.
		board = minion.bpRef.master;

		if(canMove || canTeleport) {
			turnsBeforeMoving--;
			if(turnsBeforeMoving == 0) {
				moveSomewhere();
				turnsBeforeMoving = UnityEngine.Random.Range(minTurnToMove, maxTurnToMove + 1);
				wasAbleToMove = true;
				// target is null when no spot was found, which also skips the chained attack.
				if(attackAfterMove && canAttack && target != null)
					chainAttack();
			}
		}

		if(canAttack && canActWithoutMoving) {
			turnsBeforeAct--;
			if(turnsBeforeAct == 0) {
				actSomething();
				turnsBeforeAct = UnityEngine.Random.Range(minTurnToAct, maxTurnToAct + 1);
				wasAbleToMove = true;
			}
		}
		return wasAbleToMove;
	}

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
			
			while(moveList.Count > 0 && !moved) {
				int p = UnityEngine.Random.Range(0, moveList.Count);
				
				moveList[p].Invoke();
			}
		}

		if(target != null){
			minionRef.bpRef = target.panel;
			// The new cell takes the minion's own panel type and the old cell's durability, so a
			// minion at durability 2 arrives with 2.
			target.panel.setType(minionRef.panelRef, board.panel.durability);
			gm.audioScript.enemyMoveFx.play();
			if(minionRef.panelRef.enemyMoveAnim != null)
				PoolManager.Pools[animPoolName].Spawn(minionRef.panelRef.enemyMoveAnim.transform, target.position,Quaternion.identity);
			// Runs after the new cell is claimed; a single cell never overlaps its destination.
			killOldPosition();
		}
	}

	/// <summary>
	/// Passes only if x-1 stays on the board and that cell is a basic panel; the other three
	/// directions differ only in the neighbour and bound checked.
	/// </summary>
	private void moveLeft(){
		int x = board.arrayRef[0];
		int y = board.arrayRef[1];
		bool passed = true;

		if(x-1 < 0)
			passed = false;
		
		if(passed && !(gm.board[x-1, y].panel.pnd as BasicPanel))
			passed = false;

		if(passed){
			target = gm.board[x-1, y];
			moved = true;
		}
		
		moveList.Remove(moveLeft);
	}
	
	private void moveRight(){
		int x = board.arrayRef[0];
		int y = board.arrayRef[1];
		bool passed = true;

		if(x+1 == gm.boardWidth)
			passed = false;

		if(passed && !(gm.board[x+1, y].panel.pnd as BasicPanel))
			passed = false;
		
		if(passed){
			target = gm.board[x+1, y];
			moved =true;
		}
		
		moveList.Remove(moveRight);
	}
	
	private void moveUp(){
		int x = board.arrayRef[0];
		int y = board.arrayRef[1];
		bool passed = true;

		if(y+1 == gm.boardHeight)
			passed = false;
		
		if(passed && !(gm.board[x, y+1].panel.pnd as BasicPanel))
			passed = false;
		
		if(passed){
			target = gm.board[x, y+1];
			moved =true;
		}

		moveList.Remove(moveUp);
	}
	
	private void moveDown(){
		int x = board.arrayRef[0];
		int y = board.arrayRef[1];
		bool passed = true;

		if(y-1 < 0)
			passed = false;
		
		if(passed && !(gm.board[x, y-1].panel.pnd as BasicPanel))
			passed = false;
		
		if(passed){
			target = gm.board[x, y-1];
			moved =true;
		}
		
		moveList.Remove(moveDown);
	}

	private bool verifyTargetPlace(int x, int y){
		// Used only for teleporting. There is no lower-bound check, so inputs are assumed to come
		// from Random.Range starting at zero.
		if(x>= gm.boardWidth || y>= gm.boardHeight)
			return false;
	
		if(!(gm.board[x, y].panel.pnd as BasicPanel))
			return false;
		
		return true;
	}

	/// <summary>
	/// Resets the pre-move cell, notifies the board, then syncPosition reads the bpRef that
	/// moveSomewhere already pointed at the target.
	/// </summary>
	void killOldPosition(){
		int x = board.arrayRef[0];
		int y = board.arrayRef[1];
		
		gm.board[x,y].panel.setType(gm.panelManager.GetComponent<BasicPanel>(),0);
		gm.notifyBoardHasChanged();

		minionRef.syncPosition();
	}

	/// <summary>
	/// Picks one enabled effect and applies it to board, the cell just vacated and reset by
	/// killOldPosition, so the minion leaves an obstacle behind. A resisted attack only plays the
	/// resist animation; otherwise the report, sound and animation happen even when no effect is
	/// enabled.
	/// </summary>
	void chainAttack(){
		funcs.Clear();

		if(causesBamboo)
			funcs.Add(causeBambooAttack);
		if(causesIce)
			funcs.Add(causeIceAttack);
		if(causesLock)
			funcs.Add(causeLockAttack);
		if(causesMinions)
			funcs.Add(causeMinionAttack);
		if(causesGravity)
			funcs.Add(causeGravity);
		if(causesTraps)
			funcs.Add(causeTrapAttack);

		if(Player1.resistedAttack)
			gm.animScript.doAnim(animType.RESISTATTACK, board.arrayRef[0],board.arrayRef[1]);
		else {
			if(funcs.Count != 0)
				funcs[UnityEngine.Random.Range(0, funcs.Count)].Invoke();

			// minionRef.bpRef already points at the new cell, so the report gives the minion's new
			// master with the old cell's coordinates.
			JMFRelay.onEnemyAttack(minionRef.bpRef.master,board.arrayRef[0],board.arrayRef[1]);

			gm.audioScript.enemyActFx.play();
			if(minionRef.panelRef.enemyActAnim != null)
				PoolManager.Pools[animPoolName].Spawn(minionRef.panelRef.enemyActAnim.transform, board.position,Quaternion.identity);
		}
	}
	
	void causeBambooAttack(){
		board.panel.setType(gm.panelManager.GetComponent<RockPanel>(), bambooStrength-1);
	}
	
	void causeIceAttack(){
		board.panel.setType(gm.panelManager.GetComponent<FrostPanel>(), iceStrength-1);
	}
	
	void causeLockAttack(){
		board.panel.setType(gm.panelManager.GetComponent<LockedPanel>(), lockStrength-1);
	}
	
	void causeMinionAttack(){
		// Uses the minion's own panel type with strength minus one, unlike causeMinion, which
		// places a MinionPanel at full minionStrength.
		board.panel.setType(minionRef.panelRef, minionStrength-1);
	}
	
	void causeTrapAttack(){
		board.panel.setType(gm.panelManager.GetComponent<TrapPanel>(), trapStrength-1);
	}

	/// <summary>
	/// Same selection as the boss version: picks with replacement up to numberOfActs, with the
	/// sound played once and no separate attack animation.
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
		if(causesMinions)
			funcs.Add(causeMinion);
		if(causesGravity)
			funcs.Add(causeGravity);
		if(causesTraps)
			funcs.Add(causeTrap);

		if(funcs.Count > 0) {
			gm.audioScript.enemyActFx.play();
		}

		while(i != numberOfActs && funcs.Count > 0){
			int p = UnityEngine.Random.Range(0, funcs.Count);
			
			funcs[p].Invoke();
			
			i += 1;
		}
	}
	
	void causeBamboo(){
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
	/// Tries up to 999 random cells and uses the first basic one; the report names the minion's
	/// current master cell.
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

					if(minionRef.panelRef.enemyActAnim != null)
						PoolManager.Pools[animPoolName].Spawn(minionRef.panelRef.enemyActAnim.transform, gm.board[x,y].position,Quaternion.identity);

					JMFRelay.onEnemyAttack(minionRef.bpRef.master,x,y);
				}
				break;
			}
		}
	}

	void causeGravity() {
		// Removes the gravity entry so it fires at most once per actSomething call.
		funcs.Remove(new Action(causeGravity));

		gm.currentGravity = (Gravity)UnityEngine.Random.Range(0, 4);

		Utils.toast("Gravity changed to " + gm.currentGravity.ToString() + "!");
	}
}
