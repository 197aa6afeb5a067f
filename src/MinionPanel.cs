/*
 * Manages minion enemies on board panels. Creating a panel spawns a random face from the Panels
 * pool, sets it up as a non-draggable trigger linked to the board position, clones a random
 * EnemyDefinition and tracks a Minion for it. Player moves and board stabilization run minion
 * actions: the first move only arms a minion, and later moves act. Each hit lowers the panel's
 * durability. At zero or less, a coroutine swaps in the dead face, adds score, and after two
 * seconds clears the minion and resets the panel to BasicPanel. removeNinja does the same cleanup
 * at once, without score or delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PathologicalGames;
using DG.Tweening;

public class MinionPanel : PanelDefinition {
    const string animPoolName = "Particles";

    [SerializeField]
    EnemyDefinition[] abilities;
    public GameObject[] faces, equipments;
    public GameObject enemyMoveAnim, enemyActAnim, enemyGotHitAnim, enemyDieAnim;

    public List<Minion> minions = new List<Minion>();
    //Default Operations
    public override void onGameStart(Board board)
    {

    }
    public override void onPanelCreate(BoardPanel bp)
    { 

        // A panel already tracked by a minion spawns nothing, so repeated creation calls never
        // stack faces.
        bool alreadyExists = false;
        foreach (Minion minion in minions) //Check for double panels
        {
            if (minion.bpRef.Equals(bp))
            {
                alreadyExists = true;
                break;
            }
        }
        if (!alreadyExists)
        {
            // The range starts at 1 because faces[0] is kept for the dead face. With 4 faces, the
            // pick is 1, 2 or 3.
            GameObject cFace = PoolManager.Pools["Panels"].Spawn(faces[UnityEngine.Random.Range(1, faces.Length)].transform, bp.master.position, Quaternion.identity).gameObject;
            JMFUtils.autoScalePadded(cFace);
            // Pooled objects may keep components from an earlier spawn, so each component is added
            // only when missing.
            if (cFace.GetComponent<tk2dUIItem>() == null)
            {
                cFace.AddComponent<tk2dUIItem>();
            }
            if (cFace.GetComponent<BoxCollider>() == null)
            {
                cFace.AddComponent<BoxCollider>();
                cFace.GetComponent<BoxCollider>().isTrigger = true;
            }
            PieceTracker tracker = cFace.GetComponent<PieceTracker>();
            if (tracker == null)
            {
                tracker = cFace.AddComponent<PieceTracker>();
            }
            // The tracker stores the board position and stops the face from being dragged.
            tracker.canBeDragged = false;
            tracker.boardPosition = bp.master.arrayRef;
            EnemyDefinition definition = abilities[UnityEngine.Random.Range(0, abilities.Length)].Clone() as EnemyDefinition;
            minions.Add(new Minion(bp, this, definition, cFace));

            PoolManager.Pools[animPoolName].Spawn(enemyMoveAnim.transform, bp.master.position, Quaternion.identity);
        }
    }
    public override void onPanelDestroy(BoardPanel bp)
    {

    }
    /// <summary>
    /// The first move on a minion's panel arms it, and each later move runs doAction; only the
    /// first match is handled.
    /// </summary>
    public override void onPlayerMove(BoardPanel bp)
    {
        foreach (var ninja in minions)
        {
            if (ninja.bpRef.Equals(bp))
            {
                if (ninja.readyToExecute)
                {
                    ninja.doAction();
                }
                else
                {
                    ninja.readyToExecute = true;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Stabilizing runs an armed minion's action but never arms one.
    /// </summary>
    public override void onBoardStabilize(BoardPanel bp)
    {
        foreach (var ninja in minions) //Check for Ninjas on the board
        {
            if (ninja.bpRef.Equals(bp))
            {
                if (ninja.readyToExecute)
                {
                    ninja.doAction();
                }
                break;
            }
        }
    }

    public override bool gotHit(BoardPanel bp)
    {
        // Durability drops before the check. With durability 2, the first hit leaves 1 and the
        // second reaches 0 and starts the death. Further hits keep lowering it, but isDead blocks
        // a second routine.
        bp.durability--;
        playAudioVisuals(bp);
        if (bp.durability <= 0)
        {
            foreach (Minion gangster in minions)
            {
                if (gangster.bpRef.Equals(bp))
                {
                    if (!gangster.isDead)
                    {
                        gangster.isDead = true;
                        StartCoroutine(deathRoutine(gangster));
                    }
                    break;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Splash damage follows the same path as a direct hit.
    /// </summary>
    public override bool splashDamage(BoardPanel bp)
    {
        bp.durability--;
        playAudioVisuals(bp);
        if (bp.durability <= 0)
        {
            foreach (Minion gangster in minions)
            {
                if (gangster.bpRef.Equals(bp))
                {
                    if (!gangster.isDead)
                    {
                        gangster.isDead = true;
                        StartCoroutine(deathRoutine(gangster));
                    }
                    break;
                }
            }
        }
        return false;

    }
    IEnumerator deathRoutine(Minion minion)
    {
        GameManager gm = JMFUtils.gm;
        gm.score += 1000;
        // The living face is despawned and faces[0] is spawned in its place. faceType then refers
        // to the dead face, which is despawned after the wait.
        PoolManager.Pools["Panels"].Despawn(minion.faceType.transform);
        minion.faceType = PoolManager.Pools["Panels"].Spawn(faces[0].transform, minion.bpRef.master.position, Quaternion.identity).gameObject;
        JMFUtils.autoScalePadded(minion.faceType);
        playAudioVisualsDie(minion.bpRef);
        yield return new WaitForSeconds(2);
        // If removeNinja already removed this minion during the wait, its face and panel are
        // already cleared, so nothing is done twice.
        if (minions.Contains(minion))
        {
            PoolManager.Pools["Panels"].Despawn(minion.faceType.transform);
            minion.bpRef.setType(JMFUtils.gm.panelManager.GetComponent<BasicPanel>(), 0);
            minion.unEquip();
            minions.Remove(minion);
        }
    }
    /// <summary>
    /// Removes a minion at once, with no score or effects. It returns right after Remove, because
    /// the foreach would throw if it went on over the changed list.
    /// </summary>
    public void removeNinja(BoardPanel bp)
    {
        foreach (Minion ninja in minions)
        {
            if (ninja.bpRef.Equals(bp))
            {
                PoolManager.Pools["Panels"].Despawn(ninja.faceType.transform);
                ninja.bpRef.setType(JMFUtils.gm.panelManager.GetComponent<BasicPanel>(), 0);
                ninja.unEquip();
                minions.Remove(ninja);
                return;
            }
        }
    }
    public override bool allowsGravity(BoardPanel bp)
    {
        return false;
    }
    public override bool isMatchable(BoardPanel bp)
    {
        return false;
    }
    public override bool isSwitchable(BoardPanel bp)
    {
        return false;
    }
    public override bool isDestructible(BoardPanel bp)
    {
        return false;
    }
    public override bool isStealable(BoardPanel bp)
    {
        return false;
    }
    public override bool isFillable(BoardPanel bp)
    {
        return false;
    }
    public override bool isSolid(BoardPanel bp)
    {
        return true;
    }
    public override void playAudioVisuals(BoardPanel bp)
    {
        bp.master.gm.audioScript.enemyGotHitFx.play();
        if (enemyGotHitAnim != null)
        {
            PoolManager.Pools[animPoolName].Spawn(enemyGotHitAnim.transform, bp.master.position, Quaternion.identity);
        }
    }
    public void playAudioVisualsAct(BoardPanel bp)
    {
        bp.master.gm.audioScript.enemyActFx.play();
        if (enemyActAnim != null)
        {
            PoolManager.Pools[animPoolName].Spawn(enemyActAnim.transform, bp.master.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// The die animation spawns at the panel position shifted by -5 on z.
    /// </summary>
    public void playAudioVisualsDie(BoardPanel bp)
    {
        bp.master.gm.audioScript.enemyDieFx.play();
        if (enemyDieAnim != null)
        {
            PoolManager.Pools[animPoolName].Spawn(enemyDieAnim.transform, bp.master.position + new Vector3(0, 0, -5), Quaternion.identity);
        }
    }
}
