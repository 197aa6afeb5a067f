/*
 * Wraps an enemy piece on the board: its face object, its ability and pooled equipment objects
 * that follow it. The constructor initialises the ability and then spawns equipment from the
 * panel's prefabs chosen by the ability's flags. syncPosition moves the face and every equipment
 * object to the owning panel's position, and unEquip returns the equipment to the "Panels" pool.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class Minion
{
	
	public BoardPanel bpRef;						//parent minion location
	public GameObject faceType;
	public EnemyDefinition ability;
	public MinionPanel panelRef;
	public bool readyToExecute=false;
	public List<GameObject> equip = new List<GameObject>();
	public bool isDead=false;

	public Minion (BoardPanel newRef, MinionPanel reference, EnemyDefinition newAbility, GameObject face)
	{
		bpRef = newRef;
		panelRef = reference;
		ability = newAbility;
		ability.init();
		faceType = face;
		getEquipment(); //equipment must be retrivied *before* defining actions

	}
	
	
	public void doAction(){
		// The flag is cleared before the action runs, so an action that sets it again keeps it
		// set.
		readyToExecute = false;
		ability.performAction(this);
	}
	
	public void syncPosition(){
		faceType.transform.position = bpRef.master.position;
		foreach(GameObject go in equip){
			go.transform.position = bpRef.master.position;
		}
		// Keeps the tracker's board coordinates in step with the visual move.
		faceType.GetComponent<PieceTracker>().boardPosition = bpRef.master.arrayRef;
	}

	/// <summary>
	/// Equipment slots are fixed: 0 teleport, 1 bamboo, 2 ice, 3 lock, 4 minions, 5 traps. Slots 1
	/// to 5 count only when canAttack is set, and empty slots are skipped.
	/// </summary>
	private void getEquipment(){
		List<GameObject> ectEquipment = new List<GameObject>(0);

		if(ability.canTeleport && panelRef.equipments[0]!=null) 	ectEquipment.Add(panelRef.equipments[0]);

		if(ability.canAttack){
			if(ability.causesBamboo && panelRef.equipments[1]!=null) ectEquipment.Add(panelRef.equipments[1]);
			if(ability.causesIce && panelRef.equipments[2]!=null) 	 ectEquipment.Add(panelRef.equipments[2]);
			if(ability.causesLock && panelRef.equipments[3]!=null) 	 ectEquipment.Add(panelRef.equipments[3]);
			if(ability.causesMinions && panelRef.equipments[4]!=null)ectEquipment.Add(panelRef.equipments[4]);
			if(ability.causesTraps && panelRef.equipments[5]!=null)	 ectEquipment.Add(panelRef.equipments[5]);
		}

		foreach(GameObject go in ectEquipment){
			Transform model = PoolManager.Pools["Panels"].Spawn(go.transform,bpRef.master.position,Quaternion.identity);
			// Each spawned copy is scaled to the board cell before being tracked in equip.
			JMFUtils.autoScalePadded(model.gameObject);
			equip.Add(model.gameObject);
		}
	}

	public void unEquip(){
		foreach(GameObject go in equip){
			// Despawning returns the objects to the pool, but their entries stay in the equip
			// list.
			PoolManager.Pools["Panels"].Despawn(go.transform);
		}
	}
}
