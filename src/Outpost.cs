/*
 * Spawns minions on a countdown. Each doAction call takes one turn off a random count drawn from
 * the panel's range. When the count runs out it turns numberOfActs free basic cells into minions
 * and draws a new count.
 */
using UnityEngine;

public class Outpost {
	public BoardPanel bpRef;						//parent minion location
	private OutpostPanel panelRef;
	private int turnsBeforeAct;
	public bool readyToExecute=false;

	public Outpost (BoardPanel newRef, OutpostPanel reference){
		bpRef = newRef;
		panelRef = reference;
		init();
	}

	private void init(){
		readyToExecute=false;
		// The integer Random.Range excludes its upper bound, hence the +1: a range of 2 to 3 gives
		// 2 or 3 turns.
		turnsBeforeAct = Random.Range (panelRef.minTurnToAct, panelRef.maxTurnToAct+1);
	}
	
	public void doAction(){
		readyToExecute=false;
		turnsBeforeAct--;
		// Example: with a count of 1, the first call brings it to 0 and spawning happens that
		// turn.
		if(turnsBeforeAct<1){
			for(int i=0;i<panelRef.numberOfActs;i++) spawnMinion();
			init();
		}
	}

	private void spawnMinion(){
		// Random cells are tried up to 999 times; if no BasicPanel is hit, no minion spawns and no
		// sound plays.
		for(int i=0;i<999;i++){//We want to be on randomly chosen FREE space...
			int rdmX = Random.Range (0,JMFUtils.gm.boardWidth);
			int rdmY = Random.Range (0,JMFUtils.gm.boardHeight);
			if(JMFUtils.gm.board[rdmX,rdmY].panel.pnd is BasicPanel){

				JMFUtils.gm.audioScript.enemyActFx.play();
				JMFUtils.gm.board[rdmX,rdmY].panel.setType(JMFUtils.gm.panelManager.GetComponent<MinionPanel>(), panelRef.minionStrength);
				break;
			}
		}
	}
}
