/*
 * Manages boss enemies on a match board. Creating a panel whose durability is -1 spawns a pooled
 * boss sprite scaled by 2, gives it a random cloned BossDefinition and tracks it as a Boss in
 * bosses. Each boss acts on a later player move once an earlier move has armed it. A hit on any
 * panel in a boss's panels list plays effects and calls Boss.gotHit. When currentHp reaches zero
 * or less, a coroutine scores the kill, waits five seconds, removes the boss and sets the
 * boss-killed flag once the list is empty.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class BossPanel : PanelDefinition
{
    private const string animPoolName = "Particles";
    public GameObject bossGUI;
    [SerializeField]
    public BossDefinition[] abilities;
    public GameObject bossMoveAnim, bossActAnim, bossAttackAnim, bossGotHitAnim, bossDieAnim;

    //Objs to be tracked
    public List<Boss> bosses = new List<Boss>();

    //Default Operations
    public override void onGameStart(Board board)
    {

    }
    public override void onPanelCreate(BoardPanel bp)
    {
        // Only panels created with durability -1 spawn a boss; any other value creates nothing
        // here.
        if (bp.durability == -1)
        {
            if (bosses.Count > 0)
            {
                foreach (Boss boss in bosses)
                {
                    // If a boss already uses this panel, the method returns early, so one panel
                    // never gets two bosses.
                    if (boss.bpRef.Equals(bp)) return;
                }
            }
            // The sprite is placed at the panel position plus half of oneBoxSize, not at the panel
            // origin.
            GameObject cSprite = PoolManager.Pools["Panels"].Spawn(bossGUI.transform, bp.master.position + JMFUtils.oneBoxSize() / 2, Quaternion.identity).gameObject;
            cSprite.GetComponentInChildren<tk2dSprite>().SetSprite("ninja-enemy");
            JMFUtils.autoScaleMultiplier(cSprite, 2);
            // Integer Random.Range excludes its upper bound, so with 3 abilities the index is 0, 1
            // or 2.
            BossDefinition definition = abilities[UnityEngine.Random.Range(0, abilities.Length)].Clone() as BossDefinition;
            bosses.Add(new Boss(bp, this, definition, cSprite));
        }
    }
    public override void onPanelDestroy(BoardPanel bp)
    {

    }
    /// <summary>
    /// The first move on a boss's panel only arms it; each later move runs doAction.
    /// </summary>
    public override void onPlayerMove(BoardPanel bp)
    {
        foreach (var boss in bosses)
        {
            if (boss.bpRef.Equals(bp))
            {
                if (boss.readyToExecute)
                {
                    boss.doAction();
                }
                else
                {
                    boss.readyToExecute = true;
                }
                // Only the first boss whose bpRef matches is handled.
                break;
            }
        }
    }

    /// <summary>
    /// Stabilizing runs an armed boss's action but never arms a boss itself.
    /// </summary>
    public override void onBoardStabilize(BoardPanel bp)
    {
        foreach (var boss in bosses) //Check for bosses on the board
        {
            if (boss.bpRef.Equals(bp))
            {
                if (boss.readyToExecute)
                {
                    boss.doAction();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Looks the boss up by its panels list rather than bpRef, so a hit on any panel it covers
    /// counts; always returns false.
    /// </summary>
    public override bool gotHit(BoardPanel bp)
    {

        foreach (Boss boss in bosses) //Find the boss
        {
            if (boss.panels.Contains(bp))
            {
                playAudioVisuals(bp, boss.bossGo);
                boss.gotHit();
                // The isDead flag stops further hits during the five-second wait from starting a
                // second death routine.
                if (!boss.isDead && boss.currentHp <= 0)
                {
                    boss.isDead = true;
                    StartCoroutine(deathRoutine(boss));
                }
                break;
            }
        }
        return false;

    }
    public override bool splashDamage(BoardPanel bp)
    {

        foreach (Boss boss in bosses) //Find the boss
        {
            if (boss.panels.Contains(bp))
            {
                playAudioVisuals(bp, boss.bossGo);
                boss.gotHit();
                if (!boss.isDead && boss.currentHp <= 0)
                {
                    boss.isDead = true;
                    StartCoroutine(deathRoutine(boss));
                }
                break;
            }
        }
        return false;

    }
    /// <summary>
    /// Score, dead sprite and die effects happen at once; removal comes only after the delay.
    /// </summary>
    IEnumerator deathRoutine(Boss boss)
    {
        GameManager gm = JMFUtils.gm;
        gm.score += 20000;
        boss.bossGo.GetComponentInChildren<tk2dSprite>().SetSprite("ninja-enemy-dead");
        playAudioVisualsDie(boss.bpRef, boss.bossGo);
        yield return new WaitForSeconds(5);
        // Skips deathSeq and onBossDie if the boss has already left the list during the wait.
        if (bosses.Contains(boss))
        {
            boss.deathSeq();
            bosses.Remove(boss);
            JMFRelay.onBossDie();
        }
        // Runs even when the boss was not found, so the flag is set whenever no bosses remain.
        if (bosses.Count == 0)
        {
            JMFUtils.wc.isBossKilled = true;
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
        //Not used
    }
    /// <summary>
    /// Hit effects spawn at the boss object's position rather than the panel's.
    /// </summary>
    public void playAudioVisuals(BoardPanel bp, GameObject bossRef)
    {
        JMFUtils.gm.audioScript.bossGotHitFx.play();
        if (bossGotHitAnim != null)
        {
            PoolManager.Pools[animPoolName].Spawn(bossGotHitAnim.transform, bossRef.transform.position, Quaternion.identity);
        }
    }
    public void playAudioVisualsDie(BoardPanel bp, GameObject bossRef)
    {
        JMFUtils.gm.audioScript.bossDieFx.play();
        if (bossDieAnim != null)
        {
            PoolManager.Pools[animPoolName].Spawn(bossDieAnim.transform, bossRef.transform.position, Quaternion.identity);
        }
    }
}
