/*
 * Outpost panels: each created panel adds an Outpost to posts. The first player move arms it, and
 * later moves or stabilization run its action. Hits go through the base gotHit. If durability then
 * falls below zero and turnsToTreasureGoal is set, the panel is turned into a TreasureGoalPanel.
 * Destroying an outpost adds 5000 score and plays a bomb sound and break particles.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using CodeStage.AntiCheat.ObscuredTypes;

public class OutpostPanel : PanelDefinition {
    public int minTurnToAct = 1;
    public int maxTurnToAct = 1;
    public int numberOfActs = 1;
    public int minionStrength = 1;

    /*Can become treasure Goals*/
    public bool turnsToTreasureGoal;
    public GameObject breakAnim;
    public GameObject gotHitAnim;
    List<Outpost> posts = new List<Outpost>();

    public override void onGameStart(Board board)
    {
    }
    public override void onPanelCreate(BoardPanel bp)
    {
        posts.Add(new Outpost(bp, this));
    }
    public override void onPanelDestroy(BoardPanel bp)
    {
        GameManager gm = JMFUtils.gm;
        gm.score += 5000;
        JMFUtils.gm.audioScript.bombSoundFx.play();
        PoolManager.Pools["Particles"].Spawn(breakAnim.transform, bp.master.position, Quaternion.identity);
    }
    /// <summary>
    /// The first move only arms the outpost; each later move runs doAction. Only the first match is
    /// handled.
    /// </summary>
    public override void onPlayerMove(BoardPanel bp)
    {
        foreach (var post in posts)
        {
            if (post.bpRef.Equals(bp))
            {
                if (post.readyToExecute)
                {
                    post.doAction();
                }
                else
                {
                    post.readyToExecute = true;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Stabilizing runs an armed outpost's action but never arms one.
    /// </summary>
    public override void onBoardStabilize(BoardPanel bp)
    {
        foreach (var post in posts)
        {
            if (post.bpRef.Equals(bp))
            {
                if (post.readyToExecute)
                {
                    post.doAction();
                }
                break;
            }
        }
    }

    public override bool gotHit(BoardPanel bp)
    {
        bool temp = base.gotHit(bp);
        // The check needs durability below zero, so a panel left at exactly zero stays an outpost.
        if (bp.durability < 0 && turnsToTreasureGoal)
        {
            bp.setType(JMFUtils.gm.panelManager.GetComponent<TreasureGoalPanel>(), 1);
            // After the conversion, false is returned and the base result is dropped.
            return false;
        }
        return temp;
    }
    /// <summary>
    /// Splash damage is handled exactly like a direct hit, including the treasure conversion.
    /// </summary>
    public override bool splashDamage(BoardPanel bp)
    {
        return gotHit(bp);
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

    /// <summary>
    /// A hit spawns particles only, with no sound.
    /// </summary>
    public override void playAudioVisuals(BoardPanel bp)
    {
        PoolManager.Pools["Particles"].Spawn(gotHitAnim.transform, bp.master.position, Quaternion.identity);
    }
}
