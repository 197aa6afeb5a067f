/*
 * Represents one boss on the board: a 2x2 block of cells anchored at a master cell, a face object
 * that shows hit points, and a BossDefinition that holds its turn logic. The constructor
 * initialises the definition's countdowns, claims the three cells around the master as boss panels
 * and fills the health label. doAction hands the master cell and this boss to the definition,
 * which may call syncPosition after a move to re-claim cells and move the face. deathSeq puts all
 * four cells back to basic panels only when the definition retires on kill.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class Boss {
	public BoardPanel bpRef;
	public GameObject bossGo;
	public BossDefinition ability;
	public BossPanel panelRef;

	/// <summary>
	/// The three cells around master, set by syncPanels: with master at (x,y), tRight is (x+1,y+1),
	/// tLeft is (x,y+1) and bRight is (x+1,y).
	/// </summary>
	Board tLeft;
	Board bRight;
	Board tRight;
	Board master;
	tk2dTextMesh health;
	public bool readyToExecute = false;
	public int currentHp;
	public bool isDead = false;
	/// <summary>
	/// Holds master first, then tRight, tLeft and bRight; BossDefinition.isBadPanel reads it so a
	/// move may overlap the boss's own current cells.
	/// </summary>
	public List<BoardPanel> panels = new List<BoardPanel>();

	/// <summary>
	/// bpRef must be assigned before syncPanels, which reads bpRef.master, and ability.init must
	/// run before the first doAction so the countdowns start above zero.
	/// </summary>
	public Boss(BoardPanel newRef, BossPanel reference, BossDefinition newAbility, GameObject face){
		this.bpRef = newRef;
		this.panelRef = reference;
		this.ability = newAbility;
		ability.init();
		this.bossGo = face;
		this.isDead = false;
		syncPanels();
		setHealthText();
		bossGo.GetComponent<tk2dUIItem>().OnClick += showBossDescription;
	}

	/// <summary>
	/// Also resets currentHp to hpMax, so calling it later restores full health; with hpMax 30 the
	/// label reads "30 / 30".
	/// </summary>
	public void setHealthText(){
		health = bossGo.GetComponentInChildren<tk2dTextMesh>();
		this.currentHp = ability.hpMax;
		health.text =  currentHp.ToString() + " / " + ability.hpMax.ToString();
	}
	
	/// <summary>
	/// The master cell itself is not retyped here; the three others become boss panels with values
	/// 1, 2 and 3. Both x+1 and y+1 must be inside the board array.
	/// </summary>
	void syncPanels(){
		GameManager gm = JMFUtils.gm;
		master = bpRef.master;
		int x = master.arrayRef[0];
		int y = master.arrayRef[1];
		
		tRight = gm.board[x+1,y+1];
		tRight.panel.setType(gm.panelManager.GetComponent<BossPanel>(),1);
		
		tLeft = gm.board[x,y+1];
		tLeft.panel.setType(gm.panelManager.GetComponent<BossPanel>(),2);
		
		bRight = gm.board[x+1,y];
		bRight.panel.setType(gm.panelManager.GetComponent<BossPanel>(),3);

		// Cleared first because this also runs after every move, and the list must hold only the
		// current four cells.
		panels.Clear();
		panels.Add(master.panel);
		panels.Add(tRight.panel);
		panels.Add(tLeft.panel);
		panels.Add(bRight.panel);
	}

	/// <summary>
	/// Clamped at zero, so a hit at 0 HP still shows "0 / 30"; it neither sets isDead nor calls
	/// deathSeq.
	/// </summary>
	public void gotHit(){
		currentHp = Mathf.Max(0,currentHp - 1);
		health.text =  currentHp.ToString() + " / " + ability.hpMax.ToString();
	}

	
	public void deathSeq(){
		// With retireOnKill off, the face and all four boss cells stay on the board.
		if(!ability.retireOnKill)
			return;

		PoolManager.Pools["Panels"].Despawn(bossGo.transform);

		master.panel.setType(JMFUtils.gm.panelManager.GetComponent<BasicPanel>(),0);
		tRight.panel.setType(JMFUtils.gm.panelManager.GetComponent<BasicPanel>(),0);
		tLeft.panel.setType(JMFUtils.gm.panelManager.GetComponent<BasicPanel>(),0);
		bRight.panel.setType(JMFUtils.gm.panelManager.GetComponent<BasicPanel>(),0);
		bossGo.GetComponent<tk2dUIItem>().OnClick -= showBossDescription;
	}

	public void doAction(){
		readyToExecute = false;
		ability.performAction(master, this.panelRef,this);
	}

	public void syncPosition(){
		syncPanels();
		// The face is offset from the master cell's position by half of oneBoxSize().
		bossGo.transform.position = master.position+JMFUtils.oneBoxSize()/2f;
	}

	/// <summary>
	/// Builds the ability summary toast. Teleport timing reuses the move range. With min 2 and max
	/// 4 the line reads "every 2~4 turns"; with min and max both 1 it reads "every 1 turn".
	/// </summary>
	void showBossDescription(){
		string txt = "Boss Abilities";
		if(ability.canMove){
			if(ability.minTurnToMove < ability.maxTurnToMove)
				txt += "\nMoves ( every " + ability.minTurnToMove.ToString() + "~" + ability.maxTurnToMove.ToString() +" turns )";
			else if(ability.minTurnToMove > 1)
				txt += "\nMoves ( every " +  ability.minTurnToMove.ToString() + " turns )";
			else
				txt += "\nMoves ( every " +  ability.minTurnToMove.ToString() + " turn )";
		}
		if(ability.canTeleport){
			if(ability.minTurnToMove < ability.maxTurnToMove)
				txt += "\nTeleports ( every " + ability.minTurnToMove.ToString() + "~" + ability.maxTurnToMove.ToString() +" turns )";
			else if(ability.minTurnToMove > 1)
				txt += "\nTeleports ( every " +  ability.minTurnToMove.ToString() + " turns )";
			else
				txt += "\nTeleports ( every " +  ability.minTurnToMove.ToString() + " turn )";
		}
		if(ability.canAttack){
			if(ability.minTurnToAct < ability.maxTurnToAct)
				txt += "\n" + ability.numberOfActs.ToString() + " Attacks ( every " + ability.minTurnToAct.ToString() + "~" + ability.maxTurnToAct.ToString() +" turns )";
			else if(ability.minTurnToAct > 1)
				txt += "\n" + ability.numberOfActs.ToString() + " Attacks ( every " +  ability.minTurnToAct.ToString() + " turns )";
			else
				txt += "\n" + ability.numberOfActs.ToString() + " Attacks ( every " +  ability.minTurnToAct.ToString() + " turn )";

			txt += "\n";
			List<string>rows = new List<string>();
			if(ability.causesBamboo)
				rows.Add("- Bamboo Attack");
			if(ability.causesIce)
				rows.Add("- Stun Attack");
			if(ability.causesLock)
				rows.Add("- Lock Attack");
			if(ability.causesTrap)
				rows.Add("- Create Traps");
			if(ability.causesMinions)
				rows.Add("- Create Minions");
			if(ability.causesGravity)
				rows.Add("- Gravity Shift");

			// Effects are laid out two per line: even indexes start a new line, odd ones follow
			// after four spaces.
			for(int i = 0; i < rows.Count;i++){
				if(i % 2 == 0)
					txt+= "\n" + rows[i];
				else
					txt+= "    "+ rows[i];
			}
		}
		Utils.toast(txt);
	}
}
