/*
 * Runs one of two endless custom modes on the match-three board, picked by cgt: a rescue mode in
 * which treasures keep spawning, and a boss mode. Awake registers the instance and sets up the
 * world controller. Start subscribes to the JMFRelay move, stabilize and no-more-moves events,
 * sets up the chosen mode and starts a coroutine that refreshes the labels every 0.2 seconds; in
 * rescue mode that coroutine also handles new rescues one at a time. A countdown, nextAttack,
 * drops once per move/stabilize pair; when it reaches zero an attack places obstacle panels or
 * bosses and draws a new countdown. Rescues and kills pay rewards, and each no-more-moves event
 * costs a life until the game ends and returns to the main menu.
 */
using UnityEngine;
using System.Collections;

public class CustomGameMode : MonoBehaviour
{
    /// <summary>
    /// Every switch on cgt branches on these two values, covering setup, status text, attacks, the
    /// row range for powers and the game-over message.
    /// </summary>
    public enum CustomGameType
    {
        TreasureGame,
        BossGame

    }

	/// <summary>
	/// Read from JMFUtils on each access, so the manager is never cached in this component.
	/// </summary>
	private GameManager gm { get { return JMFUtils.gm;} }

    /// <summary>
    /// Read by Start, the status loop, attacks, rewards, powers and game over; it has to be set
    /// before Start runs, because Start picks the setup from it.
    /// </summary>
    public CustomGameType cgt;

    /// <summary>
    /// Its transform is spawned from the "Particles" pool at each cell where createRandomPanels or
    /// createBossPanel places a panel.
    /// </summary>
    public GameObject spawnPanelAnim;

    public tk2dTextMesh objectiveLbl;
    public tk2dTextMesh objectiveTxt;

    public tk2dTextMesh livesLbl;
    public tk2dTextMesh livesTxt;

    /// <summary>
    /// Clicks are wired to assistClick in Awake; assistBg is recoloured by the status loop, green
    /// when assists are left and red when none are.
    /// </summary>
    public tk2dUIItem assistUIItem;
    public tk2dBaseSprite assistBg;
    public tk2dTextMesh assistTxt;

    /// <summary>
    /// Rescues already handled by treasureSpecialGiftChance. It trails wc.treasuresCollected and
    /// rises by one per 0.2 s status tick, so a burst of rescues is paid out over several ticks. It
    /// also picks the treasure attack tier and the coin amount.
    /// </summary>
    private int currentCollectedTreasure;
    /// <summary>
    /// Raised only by customBossKilled; it picks the boss attack tier, the boss ability pool, the
    /// extra boss hp and the kill rewards.
    /// </summary>
    private int currentKills;
    /// <summary>
    /// Assigned only in boss mode, in Start, before initBossGame, because the first boss placement
    /// already reads its bosses list.
    /// </summary>
    private BossPanel bossPanelRef;

    [HideInInspector]
    public int lives;

    /// <summary>
    /// Charges spent by assistClick; gained from rescue and kill rewards, one at a time for a
    /// rescue and 1 to 10 per kill pack.
    /// </summary>
    private int assists;
    /// <summary>
    /// Boss attacks spawn nothing and the boss countdown freezes while this many bosses are on the
    /// board. It starts at 1 and is raised to 2 by the first boss attack made with 10 or more
    /// kills. Nothing lowers it again.
    /// </summary>
    private int maxBosses = 1;
    
    /// <summary>
    /// Moves left until the next attack. performAttackTreasure and performAttackBoss redraw it
    /// after each attack.
    /// </summary>
    private int nextAttack;
    /// <summary>
    /// Set by each player move and cleared by each stabilize, so one move advances the countdown
    /// only once even if the board stabilizes several times.
    /// </summary>
    private bool readyToAttack;


    /// <summary>
    /// Runs before Start, so lives and assists are back at zero before the init methods add the
    /// starting lives.
    /// </summary>
    void Awake()
    {
        JMFUtils.cgm = this;

        JMFUtils.wc.forceTreasureGame = true;
        // An empty array, so this mode has no level to unlock.
        LevelManager.levelToUnlock = new string[0];

        lives = 0;
        assists = 0;

        assistUIItem.OnClick += assistClick;
    }


	/// <summary>
	/// Events are subscribed before the mode setup runs. The setup can place panels and bosses
	/// straight away, and in boss mode it subscribes the kill handler.
	/// </summary>
	void Start ()
	{
        // The int overload of Random.Range excludes its upper bound, so the first countdown is 8,
        // 9 or 10 moves.
        nextAttack = Random.Range(8, 11);


	    JMFRelay.dlgOnPlayerMove += customOnPlayerMove;
	    JMFRelay.dlgOnBoardStabilize += customOnBoardStabilize;
        livesLbl.text = "Lives left :";

	    // The loop never ends on its own; it runs until Unity stops the coroutine with the object.
	    StartCoroutine(updateStatus());


	    JMFRelay.dlgOnNoMoreMoves += customGameLiveChecker;

	    switch (cgt)
	    {
	            case CustomGameType.TreasureGame:
	            objectiveLbl.text = "Civilians rescued :";
                initTreasureGame();
	            break;
	        case CustomGameType.BossGame:

	            // Must come before initBossGame, whose first createBossPanel call walks
	            // bossPanelRef.bosses to set up the new boss.
	            bossPanelRef = gm.panelManager.GetComponent<BossPanel>();
                objectiveLbl.text = "Bosses Killed";
	            initBossGame();
	            break;
	        default:
	            break;
	    }
          
    }

    /// <summary>
    /// Every 0.2 seconds it copies lives, assists and the mode's progress into the text meshes. In
    /// rescue mode it also advances the rescue reward logic by at most one rescue per tick.
    /// </summary>
    IEnumerator updateStatus()
    {
        while (true)
        {
            livesTxt.text = lives.ToString();
            assistTxt.text = assists.ToString();

            if (assists > 0)
            {
                assistBg.color = Color.green;
            }
            else
            {
                assistBg.color = Color.red;
            }


            switch (cgt)
            {
                    case CustomGameType.TreasureGame:
                        // Shows the world controller's raw count, which can run ahead of
                        // currentCollectedTreasure until the reward ticks catch up.
                        objectiveTxt.text = JMFUtils.wc.treasuresCollected.ToString();
                        treasureSpecialGiftChance();
                    break;
                case CustomGameType.BossGame:
                        objectiveTxt.text = currentKills.ToString();
                    break;

                default:
                    break;
            }

            yield return new WaitForSeconds(0.2f);
        }
    }


    #region Handles Attack Interval

        /// <summary>
        /// Advances the countdown once per move and launches an attack when it hits zero. In rescue
        /// mode it always counts down. In boss mode it counts down only while the board holds fewer
        /// bosses than maxBosses. For example, nextAttack 3 becomes 2 and shows "approaching in 2
        /// turns"; the next move brings it to 1 and shows the warning; the move after that brings
        /// it to 0 and attacks.
        /// </summary>
        void customOnBoardStabilize()
        {
            // No move since the last stabilize, so this call must not tick the countdown.
            if (!readyToAttack)
            {
                return;
            }

            switch (cgt)
            {
                case CustomGameType.TreasureGame:
                    nextAttack--;
                break;
                case CustomGameType.BossGame:
                    
                    if (bossPanelRef.bosses.Count < maxBosses)
                    {
                        nextAttack--;
                        if (nextAttack > 1)
                        {
                            Utils.toastAdd("Boss approaching in " + nextAttack + " turns!");
                        }
                        
                        if (nextAttack == 1)
                        {
                            Utils.toastAdd("BOSS WARNING !!!");
                        }
                    }

                break;
                default:
                break;
            }



            // Each attack routine redraws nextAttack, so zero lasts only for this call.
            if (nextAttack == 0)
            {
                gm.audioScript.bossActFx.play();
               
                switch (cgt)
                {
                    case CustomGameType.TreasureGame:
                        performAttackTreasure();
                        break;
                    case CustomGameType.BossGame:
                        performAttackBoss();
                        break;
                    default:
                        break;
                }

            }

            // Cleared after the attack, so a later stabilize with no new move does nothing.
            readyToAttack = false;
        }

        /// <summary>
        /// If a second move comes before the first move's stabilize, the pending tick is run now so
        /// it is not lost. The flag is then set again for this move.
        /// </summary>
        void customOnPlayerMove()
        {
            if (readyToAttack)
            {
                customOnBoardStabilize();
            }
            readyToAttack = true;
        }

    #endregion


    #region Handles Treasure Game

        /// <summary>
        /// Chooses the first tier whose rescue threshold (20, 40, 60, 80, 100, 200, 300 or 400) is
        /// above currentCollectedTreasure. hasExecuted keeps every later tier from running, so the
        /// chain acts like else-if. Each tier scatters outposts, frost, locked and rock panels and
        /// sets a countdown range. That range is then shifted down by the difficulty value and a
        /// new nextAttack is drawn from it.
        /// </summary>
        void performAttackTreasure()
        {
            int minAttackNum = 20;
            int maxAttackNum = 20;

            bool hasExecuted = false;

            if (currentCollectedTreasure < 20) //easy start
            {
                // The last argument is a strength; createRandomPanels passes one less to setType,
                // so 2 becomes 1.
                createRandomPanels(2, gm.panelManager.GetComponent<OutpostPanel>(), 2);
                createRandomPanels(2, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(2, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(2, gm.panelManager.GetComponent<RockPanel>(), 2);

                minAttackNum = 20;
                maxAttackNum = 25;

                hasExecuted = true;
            }


            // Reached only when the tier above did not match, so this covers 20 to 39 rescues.
            if ( (! hasExecuted)  && (currentCollectedTreasure < 40) )
            {
                createRandomPanels(3, gm.panelManager.GetComponent<OutpostPanel>(), 2);
                createRandomPanels(3, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<RockPanel>(), 2);

                minAttackNum = 18;
                maxAttackNum = 21;
                hasExecuted = true;
            }

            if ((!hasExecuted) && (currentCollectedTreasure < 60) )
            {
                createRandomPanels(4, gm.panelManager.GetComponent<OutpostPanel>(), 2);
                createRandomPanels(3, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<RockPanel>(), 2);

                minAttackNum = 16;
                maxAttackNum = 19;
                hasExecuted = true;
            }

            if ((!hasExecuted) && (currentCollectedTreasure < 80) )
            {
                createRandomPanels(4, gm.panelManager.GetComponent<OutpostPanel>(), 2);
                createRandomPanels(3, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<RockPanel>(), 2);

                minAttackNum = 15;
                maxAttackNum = 18;
                hasExecuted = true;
            }

            if ((!hasExecuted) && (currentCollectedTreasure < 100) )
            {
                createRandomPanels(5, gm.panelManager.GetComponent<OutpostPanel>(), 2);
                createRandomPanels(3, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<RockPanel>(), 2);

                minAttackNum = 15;
                maxAttackNum = 18;
                hasExecuted = true;
            }

            // From 100 to 199 rescues the outpost count rises to 6. At harder difficulties the
            // number of piece types also goes up.
            if ( (! hasExecuted ) && (currentCollectedTreasure < 200) )
            {
                createRandomPanels(6, gm.panelManager.GetComponent<OutpostPanel>(), 2);
                createRandomPanels(3, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<RockPanel>(), 2);

                minAttackNum = 15;
                maxAttackNum = 18;


                // This runs on every attack made in this tier, so the toast and the setting repeat
                // while the tier lasts.
                if (Player1.customGameDifficulty > CustomGameDifficulty.CasualMode)
                {
                    Utils.toastAdd("Elemental Difficulty increased..");

                    gm.NumOfActiveType = 6;
                }

              
                hasExecuted = true;
            }

            if ((!hasExecuted) && (currentCollectedTreasure < 300))
            {
                createRandomPanels(6, gm.panelManager.GetComponent<OutpostPanel>(), 2);
                createRandomPanels(3, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<RockPanel>(), 2);

                minAttackNum = 14;
                maxAttackNum = 18;
                hasExecuted = true;
            }

            if ((!hasExecuted) && (currentCollectedTreasure < 400) )
            {
                createRandomPanels(6, gm.panelManager.GetComponent<OutpostPanel>(), 2);
                createRandomPanels(3, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<RockPanel>(), 2);

                minAttackNum = 13;
                maxAttackNum = 18;
                hasExecuted = true;
            }

            // 400 or more rescues. The widest countdown range is used here, and harder
            // difficulties get seven piece types.
            if (!hasExecuted) //super hard
            {
                createRandomPanels(6, gm.panelManager.GetComponent<OutpostPanel>(), 2);
                createRandomPanels(3, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<RockPanel>(), 2);

                minAttackNum = 10;
                maxAttackNum = 18;


                if (Player1.customGameDifficulty > CustomGameDifficulty.CasualMode)
                {
                    Utils.toastAdd("Elemental Difficulty increased..");

                    gm.NumOfActiveType = 7;
                }

              
                hasExecuted = true;
            }


            // Both bounds move by the integer value of the difficulty, with no floor. For example,
            // the first tier 20..25 with a difficulty value of 1 becomes 19..24.
            minAttackNum = minAttackNum - (int)Player1.customGameDifficulty;
            maxAttackNum = maxAttackNum - (int)Player1.customGameDifficulty;

            // Random.Range excludes its int upper bound, so the +1 makes maxAttackNum itself a
            // possible result.
            nextAttack = Random.Range(minAttackNum, maxAttackNum + 1);

        }

        /// <summary>
        /// Handles one rescue per call, when currentCollectedTreasure trails the world controller's
        /// count. Each rescue shows any milestone toast, checks the high score and gives 1 exp,
        /// then rolls several independent rewards. The odds are: coins 1 in 4; an assist 1 in 5, or
        /// else a super assist 1 in 25 (about 3.2% overall); a lucky break 1 in 10 after 150
        /// rescues; honor 1 in 35 above casual; and a roulette 1 in 80 above standard.
        /// </summary>
        void treasureSpecialGiftChance()
        {

            if (currentCollectedTreasure < JMFUtils.wc.treasuresCollected)
            {
                currentCollectedTreasure++;



                // Each milestone is the first count of a higher coin tier below; for example 11 is
                // the first count above 10, where coins go from 2 to 5. At 151 the lucky break
                // roll also starts, because it needs more than 150 rescues.
                switch (currentCollectedTreasure)
                {
                    case 11:
                    case 31:
                    case 61:
                    case 81:
                    case 101:
                    case 126:
                    case 201:
                    case 251:
                    case 301:
                    case 401:
                        Utils.toastAdd("Coin Reward Level Up~!");
                        break;

                    case 151:
                        Utils.toastAdd("'Lucky Break' chance activated~!");
                        Utils.toastAdd("Coin Reward Level Up~!");
                        break;

                    default:
                    break;
                }



                // Checked on every rescue, so the saved record climbs as the run goes on instead
                // of waiting for game over.
                checkHiScoreTreasure();


                Player1.chr.AddExp(1);




                // Random.Range(0, 4) returns 0 to 3, so this passes one time in four.
                if (Random.Range(0, 4) == 0)
                {
                    //give coin

                    int coinRew = 0;
                    // Base coins for the rescue tier. For example, rescue 65 falls in the above-60
                    // tier and gives 30 before scaling.
                    if (currentCollectedTreasure > 400)
                    {
                        coinRew = 1000;
                    }
                    else if (currentCollectedTreasure > 300)
                    {
                        coinRew = 350;
                    }
                    else if (currentCollectedTreasure > 250)
                    {
                        coinRew = 300;
                    }
                    else if (currentCollectedTreasure > 200)
                    {
                        coinRew = 250;
                    }
                    else if (currentCollectedTreasure > 150)
                    {
                        coinRew = 200;
                    }
                    else if (currentCollectedTreasure > 125)
                    {
                        coinRew = 120;
                    }
                    else if (currentCollectedTreasure > 100)
                    {
                        coinRew = 80;
                    }
                    else if (currentCollectedTreasure > 80)
                    {
                        coinRew = 50;
                    }
                    else if (currentCollectedTreasure > 60)
                    {
                        coinRew = 30;
                    }
                    else if (currentCollectedTreasure > 30)
                    {
                        coinRew = 20;
                    }
                    else if (currentCollectedTreasure > 10)
                    {
                        coinRew = 5;
                    }
                    else
                    {
                        coinRew = 2;
                    }

                    // Scaled by the character's applyStrength factor and rounded; a factor of 1.5
                    // would turn 30 into 45.
                    coinRew = (int)Mathf.Round(coinRew * Player1.chr.applyStrength());
                    Utils.toastAdd("Rescue Reward : " + coinRew + " coins");
                    Player1.addMoney(coinRew);
                }

                // The super assist is rolled only when this assist roll fails.
                if (Random.Range(0, 5) == 0)
                {
                    assists = assists + 1;


                    Utils.toastAdd("Rescue Reward: Assistance!");



                }
                else if (Random.Range(0, 25) == 0)
                {

                    StartCoroutine(superAssist());

                    Utils.toastAdd("Rescue Reward: Super Assist!");

                }

                // A lucky break clears frost, locked, rock and other non-essential panels; see
                // clearBadPanels.
                if (cgt == CustomGameType.TreasureGame && currentCollectedTreasure > 150 && Random.Range(0, 10) == 0)
                {
                    clearBadPanels();
                    Utils.toastAdd("Rescue Reward: Lucky Break!");
                }

                // Honor is 1 scaled by applyStrength and rounded, so a factor below 0.5 would
                // round it to 0.
                if (Player1.customGameDifficulty > CustomGameDifficulty.CasualMode && Random.Range(0, 35) == 0)
                {
                    int honorRew = (int) Mathf.Round(1 * Player1.chr.applyStrength());
                    Utils.toastAdd("Rescued VIP, Honor +" + honorRew);
                    Player1.addPremiumPoints(honorRew);
                }

                // Passes only for difficulties above StandardMode.
                if (Player1.customGameDifficulty > CustomGameDifficulty.StandardMode && Random.Range(0, 80) == 0)
                {
                    Player1.roulette();

                }
            }
        }

        /// <summary>
        /// Keeps one record per difficulty: rank C for casual, B for standard and A for turbo. The
        /// in-memory value and the saved value are updated together, only when the current count
        /// beats the stored one. Any other difficulty value saves nothing.
        /// </summary>
        void checkHiScoreTreasure()
        {
            switch (Player1.customGameDifficulty)
            {
                case CustomGameDifficulty.CasualMode:
                    if (currentCollectedTreasure > (int)Player1.RankCTreasureHi)
                    {
                        Player1.RankCTreasureHi = currentCollectedTreasure;
                        Player1.saveHiScore("TreasureRankC", currentCollectedTreasure);

                    }
                break;
                case CustomGameDifficulty.StandardMode:
                    if (currentCollectedTreasure > (int)Player1.RankBTreasureHi)
                    {
                        Player1.RankBTreasureHi = currentCollectedTreasure;
                       Player1.saveHiScore("TreasureRankB", currentCollectedTreasure);
                    }
                break;
                case CustomGameDifficulty.TurboMode:
                    if (currentCollectedTreasure > (int)Player1.RankATreasureHi)
                    {
                        Player1.RankATreasureHi = currentCollectedTreasure;
                       Player1.saveHiScore("TreasureRankA", currentCollectedTreasure);
                    }
                break;
            }
        }

        /// <summary>
        /// Sets up the world controller to spawn treasures without practical limit, up to six on
        /// screen. All three difficulty branches do the same thing: five piece types and two extra
        /// lives. It then scatters six each of frost, locked and rock panels.
        /// </summary>
        void initTreasureGame()
        {
            // 9999 is far more than a run collects, so spawning does not stop.
            JMFUtils.wc.numOfTreasures = 9999;
            JMFUtils.wc.maxOnScreen = 6;
            JMFUtils.wc.chanceToSpawn = 5;

            switch (Player1.customGameDifficulty)
            {
                // The default label shares the casual branch, so any other difficulty value is set
                // up the same way.
                case CustomGameDifficulty.CasualMode:
                default:
                                resetBoardPieceType(5);
                                lives = lives + 2;
                break;
                case CustomGameDifficulty.StandardMode:
                                resetBoardPieceType(5);
                                lives = lives + 2;
                break;
                case CustomGameDifficulty.TurboMode:
                                resetBoardPieceType(5);
                                lives = lives + 2;
                break;
            }

            createRandomPanels(6, gm.panelManager.GetComponent<FrostPanel>(), 1);
            createRandomPanels(6, gm.panelManager.GetComponent<LockedPanel>(), 1);
            createRandomPanels(6, gm.panelManager.GetComponent<RockPanel>(), 2);
        }

    #endregion


    #region Auxilliary

        /// <summary>
        /// Called when a life is lost in rescue mode. Every outpost or minion cell becomes a basic
        /// panel with strength 0 and gets a fresh normal piece of a random type. Frost, rock and
        /// locked panels stay.
        /// </summary>
        void clearPostAndNinjas()
        {
            Board curBoard;

            Board[,] boardArr = gm.board;
            int iLength = (boardArr).GetLength(0);
            int jLength = (boardArr).GetLength(1);
            for (int i = 0; i < iLength; i++)
            {
                for (int j = 0; j < jLength; j++)
                {
                    curBoard = (Board)boardArr[i, j];
                    if (curBoard.panel.pnd is OutpostPanel || curBoard.panel.pnd is MinionPanel)
                    {
                       

                        // The minion is removed before the panel type changes, while the cell
                        // still holds the minion panel.
                        if (curBoard.panel.pnd is MinionPanel)
                        {
                            ((MinionPanel)curBoard.panel.pnd).removeNinja(curBoard.panel);
                        }
                        curBoard.panel.setType(gm.panelManager.GetComponent<BasicPanel>(), 0);
                        curBoard.createObject(gm.pieceManager.GetComponent<NormalPiece>(), gm.ranType());
                        // The new piece is set up with init right away, because createObject
                        // leaves it placed but not yet initialised.
                        curBoard.piece.init();
                    }
                }
            }
        }

    #endregion

    #region Handles Boss Game

        /// <summary>
        /// Stops treasure spawning (zero on screen, zero chance), subscribes the kill handler,
        /// applies the same five types and two lives as rescue mode, and places the first boss.
        /// </summary>
        void initBossGame()
        {
            JMFUtils.wc.numOfTreasures = 9999;
            JMFUtils.wc.maxOnScreen = 0;
            JMFUtils.wc.chanceToSpawn = 0;


            // Subscribed only here, so kills are counted only in boss mode.
            JMFRelay.dlgOnBossKilled += customBossKilled;

            switch (Player1.customGameDifficulty)
            {
                case CustomGameDifficulty.CasualMode:
                default:
                    resetBoardPieceType(5);
                    lives = lives + 2;
                    break;
                case CustomGameDifficulty.StandardMode:
                    resetBoardPieceType(5);
                    lives = lives + 2;
                    break;
                case CustomGameDifficulty.TurboMode:
                    resetBoardPieceType(5);
                    lives = lives + 2;
                    break;
            }


            createBossPanel(1);
        }

        /// <summary>
        /// The count is raised first, so the rewards and the high-score check both see the kill
        /// just made.
        /// </summary>
        void customBossKilled()
        {
            currentKills++;
            bossSpecialGiftChance();
            checkHiScoreBoss();
        }

        /// <summary>
        /// The maxBosses check is made once before the loop; all calls here pass num = 1. Each boss
        /// gets up to 999 random tries at a top-left corner. If none passes
        /// verifyBossCreatePosition, no boss is placed and nothing is reported.
        /// </summary>
        private void createBossPanel(int num)
        {

            if (gm.panelManager.GetComponent<BossPanel>().bosses.Count >= maxBosses)
            {
                return;
            }


            int i = 0;
            int randX = 0;
            int randY = 0;

            for (int j = 0; j < num; j++)
            {
                for (; i < 999; i++)
                {
                    // The exclusive upper bound boardWidth - 1 keeps x at most width - 2, so the
                    // 2x2 block's x + 1 stays on the board; y works the same way.
                    randX = Random.Range(0, gm.boardWidth - 1);
                    randY = Random.Range(0, gm.boardHeight - 1);

                    if (verifyBossCreatePosition(randX, randY))
                    {
                        // Only the anchor cell is given the boss type, with strength -1.
                        gm.board[randX, randY].panel.setType(gm.panelManager.GetComponent<BossPanel>(), -1);
                        // Must follow setType, because it finds the new boss in
                        // bossPanelRef.bosses by matching its panel to this cell.
                        customizeBossAbilities(randX, randY);
                        PathologicalGames.PoolManager.Pools["Particles"].Spawn(spawnPanelAnim.transform, gm.board[randX, randY].position, Quaternion.identity);
                        break;
                    }

                }
                i = 0;
            }
        }

        /// <summary>
        /// Finds the boss whose bpRef is the panel at (x, y) and gives it a random ability and
        /// extra max hp, both scaled by kills. The pool is the first 1, 3, 5, 7 or 8 abilities for
        /// kills up to 1, 2 to 6, 7 to 10, 11 to 20 and above 20.
        /// </summary>
        void customizeBossAbilities(int x, int y)
        {



            foreach (Boss b in bossPanelRef.bosses)
            {
                if (b.bpRef.Equals(gm.board[x, y].panel))
                {

                    int num = 1;
                    if (currentKills > 1)
                    {
                        num = 3;
                    }
                    if (currentKills > 6)
                    {
                        num = 5;
                    }
                    if (currentKills > 10)
                    {
                        num = 7;
                    }
                    if (currentKills > 20)
                    {
                        num = 8;
                    }

                    // Random.Range(0, num) excludes num, so num 3 picks index 0, 1 or 2.
                    BossDefinition bDef = bossPanelRef.abilities[Random.Range(0, num)].Clone() as BossDefinition;



                    b.ability = bDef;

                    // The extra hp grows with kills, and above 10 kills the difficulty value is
                    // added. For example, 25 kills with difficulty value 2 adds 2..7 plus 2, so
                    // 4..9.
                    if (currentKills > 50)
                    {
                        b.ability.hpMax += Random.Range(4, 16) + (int) Player1.customGameDifficulty;


                    }
                    else if (currentKills > 30)
                    {
                        b.ability.hpMax += Random.Range(3, 10) + (int)Player1.customGameDifficulty;

                    }
                    else if (currentKills > 20)
                    {
                        b.ability.hpMax += Random.Range(2, 8)  + (int)Player1.customGameDifficulty;
                    }
                    else if (currentKills > 10)
                    {
                        b.ability.hpMax += Random.Range(1, 8)  + (int)Player1.customGameDifficulty;
                    }
                    else
                    {
                        b.ability.hpMax += Random.Range(1, 8);
                    }

                    // init runs after hpMax is raised, and setHealthText after init, so the health
                    // shown matches the final value.
                    b.ability.init();
                    b.setHealthText();

                }
            }
        }

        /// <summary>
        /// True only when (x, y) and its right, lower and lower-right neighbours are all basic
        /// panels, with x and y inside the board and neither in its last row or column. Negative
        /// coordinates are rejected before any array access.
        /// </summary>
        private bool verifyBossCreatePosition(int x, int y)
        {
            if (x < 0 || y < 0 || x + 1 == gm.boardWidth || y + 1 == gm.boardHeight)
            {
                return false;
            }

            if ( !(gm.board[x, y].panel.pnd is BasicPanel) )
            {
                return false;
            }

            if (!(gm.board[x + 1, y].panel.pnd is BasicPanel))
            {
                return false;
            }

            if ( !(gm.board[x, y + 1].panel.pnd is BasicPanel) )
            {
                return false;
            }

            if ( !(gm.board[x + 1, y + 1].panel.pnd is BasicPanel) )
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Called when a life is lost in boss mode. Every cell that is neither basic nor boss goes
        /// back to a basic panel with a new random normal piece, which clears obstacles, outposts
        /// and minions while the bosses stay.
        /// </summary>
        void clearAllExceptBoss()
        {
            Board curBoard;

            Board[,] boardArr = gm.board;
            int iLength = (boardArr).GetLength(0);
            int jLength = (boardArr).GetLength(1);
            for (int i = 0; i < iLength; i++)
            {
                for (int j = 0; j < jLength; j++)
                {
                    curBoard = (Board)boardArr[i, j];
                    if ( !(curBoard.panel.pnd is BasicPanel) &&  !(curBoard.panel.pnd is BossPanel) )
                    {
                        if (curBoard.panel.pnd is MinionPanel)
                        {
                            ((MinionPanel)curBoard.panel.pnd).removeNinja(curBoard.panel);
                        }
                        curBoard.panel.setType(gm.panelManager.GetComponent<BasicPanel>(), 0);
                        curBoard.createObject(gm.pieceManager.GetComponent<NormalPiece>(), gm.ranType());
                        curBoard.piece.init();
                    }
                }
            }
        }

        /// <summary>
        /// Picks the first tier that matches currentKills. Up to 9 kills, each attack adds frost,
        /// locked and rock panels and tries to spawn a boss. From 10 kills on it only spawns
        /// bosses, with up to two on the board. In those tiers the countdown is short while a boss
        /// slot is still free and long when both are taken. Remember that customOnBoardStabilize
        /// pauses the countdown while the board is full.
        /// </summary>
        void performAttackBoss()
        {
            int minAttackNum = 10;
            int maxAttackNum = 15;

            bool hasExecuted = false;



            if (currentKills < 2) //easy start
            {
                createRandomPanels(2, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(2, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(2, gm.panelManager.GetComponent<RockPanel>(), 2);
                // Does nothing if maxBosses bosses are already on the board.
                createBossPanel(1);

                minAttackNum = 10;
                maxAttackNum = 15;

                hasExecuted = true;
            }



            if ((!hasExecuted) && (currentKills < 5)) 
            {
                createRandomPanels(3, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<RockPanel>(), 2);
                createBossPanel(1);

                minAttackNum = 9;
                maxAttackNum = 15;

                hasExecuted = true;
            }


            if ((!hasExecuted) && (currentKills < 10)) 
            {
                createRandomPanels(3, gm.panelManager.GetComponent<FrostPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<LockedPanel>(), 1);
                createRandomPanels(3, gm.panelManager.GetComponent<RockPanel>(), 2);
                createBossPanel(1);

                minAttackNum = 8;
                maxAttackNum = 15;

                hasExecuted = true;
            }



            
            if ((!hasExecuted) && (currentKills < 20) )
            {
                // First raised here, at 10 kills; the later tiers keep the value 2.
                maxBosses = 2;

                createBossPanel(1);

                // Checked after the spawn attempt, so it reflects the board as this attack leaves
                // it.
                if (bossPanelRef.bosses.Count < maxBosses)
                {
                    minAttackNum = 4;
                    maxAttackNum = 10;
                }
                else
                {
                    minAttackNum = 15;
                    maxAttackNum = 25;
                }


                hasExecuted = true;
            }


            if ((!hasExecuted) && (currentKills < 30) )
            {
                
                createBossPanel(1);

                if (bossPanelRef.bosses.Count < maxBosses)
                {
                    minAttackNum = 4;
                    maxAttackNum = 9;
                }
                else
                {
                    minAttackNum = 15;
                    maxAttackNum = 22;
                }


                hasExecuted = true;
            }

            if ((!hasExecuted) && (currentKills < 40))
            {

                createBossPanel(1);

                if (bossPanelRef.bosses.Count < maxBosses)
                {
                    minAttackNum = 3;
                    maxAttackNum = 8;
                }
                else
                {
                    minAttackNum = 10;
                    maxAttackNum = 20;
                }


                hasExecuted = true;
            }

            if ((!hasExecuted) && (currentKills < 50) )
            {
                
                createBossPanel(1);

                if (bossPanelRef.bosses.Count < maxBosses)
                {
                    minAttackNum = 3;
                    maxAttackNum =8;
                }
                else
                {
                    minAttackNum = 10;
                    maxAttackNum = 18;
                }


                hasExecuted = true;
            }

            if ((!hasExecuted) && (currentKills < 80) )
            {
                
                createBossPanel(1);

                if (bossPanelRef.bosses.Count < maxBosses)
                {
                    minAttackNum = 2;
                    maxAttackNum = 8;
                }
                else
                {
                    minAttackNum = 10;
                    maxAttackNum = 15;
                }


                hasExecuted = true;
            }

            // 80 or more kills, where a free slot can bring the next attack after a single move.
            if (!hasExecuted) //super hard
            {
                createBossPanel(1);

                if (bossPanelRef.bosses.Count < maxBosses)
                {
                    minAttackNum = 1;
                    maxAttackNum = 8;
                }
                else
                {
                    minAttackNum = 8;
                    maxAttackNum = 12;
                }


                hasExecuted = true;
            }

            // The minimum always drops by at least 1, but stays at least 1 so the countdown can
            // reach 0. For example, at difficulty 0 the first tier range 10..15 becomes 9..15.
            minAttackNum = Mathf.Max(1, minAttackNum - Mathf.Max(1, (int) Player1.customGameDifficulty));
            // The maximum shifts by the raw difficulty value and has no floor of its own, unlike
            // the minimum above.
            maxAttackNum = maxAttackNum - (int) Player1.customGameDifficulty;

            // The +1 makes maxAttackNum a possible result, because the int Random.Range excludes
            // its upper bound.
            nextAttack = Random.Range(minAttackNum, maxAttackNum + 1);
        }

        /// <summary>
        /// Pays out one kill. It shows milestone toasts at each coin tier's first kill count,
        /// always gives 10 exp and a coin reward, and then rolls extras. The extras are an assist
        /// pack or a super assist, a lucky break after 20 kills, and honor or a roulette after 10
        /// kills at higher difficulties.
        /// </summary>
        void bossSpecialGiftChance()
        {
            switch (currentKills)
            {
                case 2:
                case 5:
                case 10:
                case 25:
                case 30:
                case 35:
                case 40:
                case 50:
                case 60:
                case 80:
                    Utils.toastAdd("Reward Level Up~!");
                    break;

                case 20:
                    Utils.toastAdd("'Lucky Break' chance activated~!");
                    Utils.toastAdd("Reward Level Up~!");
                    break;

                default:
                    break;
            }



            Player1.chr.AddExp(10);


           
                //give coin

                int coinRew = 0;
                // Each tier's upper bound has +1, so it is inclusive. For example, kills above 79
                // give 1000 to 5000 coins before halving and scaling.
                if (currentKills > 79)
                {
                    coinRew = Random.Range(1000,5001);
                }
                else if (currentKills > 59)
                {
                    coinRew = Random.Range(750,4001);
                }
                else if (currentKills > 49)
                {
                    coinRew = Random.Range(500,3001);
                }
                else if (currentKills > 39)
                {
                    coinRew = Random.Range(400,2001);
                }
                else if (currentKills > 34)
                {
                    coinRew = Random.Range(300,1501);
                }
                else if (currentKills > 29)
                {
                    coinRew = Random.Range(250,1001);
                }
                else if (currentKills > 24)
                {
                    coinRew =Random.Range(200,801);
                }
                else if (currentKills > 19)
                {
                    coinRew =Random.Range(100,401);
                }
                else if (currentKills > 9)
                {
                    coinRew =Random.Range(50,201);
                }
                else if (currentKills > 4)
                {
                    coinRew = Random.Range(20,81);
                }
                else if (currentKills > 1)
                {
                    coinRew = Random.Range(20,51);
                }
                else 
                {
                    coinRew = Random.Range(10,16);
                }

                // Half of all kills halve the coins with integer division, so 15 becomes 7.
                if (Random.Range(0, 2) == 0)
                {
                    coinRew =  coinRew / 2;
                }

                // Scaled by applyStrength and rounded, the same way as rescue coins.
                coinRew = (int)Mathf.Round(coinRew * Player1.chr.applyStrength());
                Utils.toastAdd("Kill Loot : " + coinRew + " coins");
                Player1.addMoney(coinRew);
           

            // One time in four a pack of 1 to 10 assists is given; only when that roll fails is
            // the 1 in 25 super assist rolled.
            if (Random.Range(0, 4) == 0)
            {
                int randIncrease = Random.Range(1, 11);
                assists = assists + randIncrease;


                Utils.toastAdd("Kill Reward: Assistance Pack!");
                Utils.toastAdd("Assist +" + randIncrease);



            }
            else if (Random.Range(0, 25) == 0)
            {

                StartCoroutine(superAssist());
                
                Utils.toastAdd("Kill Reward: Super Assist!");

            }

            if (cgt == CustomGameType.BossGame && currentKills > 20 && Random.Range(0, 10) == 0)
            {
                clearBadPanels();
                Utils.toastAdd("Kill Reward: Lucky Break!");
            }

            // Honor rolls one time in three, but only after 10 kills and above casual difficulty.
            if (Player1.customGameDifficulty > CustomGameDifficulty.CasualMode &&  currentKills > 10 && Random.Range(0, 3) == 0)
            {
                int honorRew = (int)Mathf.Round(1 * Player1.chr.applyStrength());
                Utils.toastAdd("MVP Kill, Honor +" + honorRew);
                Player1.addPremiumPoints(honorRew);
            }

            if (Player1.customGameDifficulty > CustomGameDifficulty.StandardMode &&  currentKills > 10 && Random.Range(0, 10) == 0)
            {
                Player1.roulette();

            }
        }

        /// <summary>
        /// Same per-difficulty record rule as checkHiScoreTreasure, using the kill count and the
        /// boss keys.
        /// </summary>
        void checkHiScoreBoss()
        {
            switch (Player1.customGameDifficulty)
            {
                case CustomGameDifficulty.CasualMode:
                    if (currentKills > (int)Player1.RankCBossHi)
                    {
                        Player1.RankCBossHi = currentKills;
                        Player1.saveHiScore("BossRankC", currentKills);

                    }
                    break;
                case CustomGameDifficulty.StandardMode:
                    if (currentKills > (int)Player1.RankBBossHi)
                    {
                        Player1.RankBBossHi = currentKills;
                        Player1.saveHiScore("BossRankB", currentKills);
                    }
                    break;
                case CustomGameDifficulty.TurboMode:
                    if (currentKills > (int)Player1.RankABossHi)
                    {
                        Player1.RankABossHi = currentKills;
                        Player1.saveHiScore("BossRankA", currentKills);
                    }
                    break;
            }
        }

   
    #endregion

    #region Shared Features

        /// <summary>
        /// Fires ten random powers 0.3 seconds apart, about three seconds in all, at random cells.
        /// It uses the same four powers and row rules as assistClick but costs no assists.
        /// </summary>
        IEnumerator superAssist()
        {
            int counter = 0;
            while (counter < 10)
            {
                switch (Random.Range(0, 4))
                {
                    case 0:
                        
                        
                        if (cgt == CustomGameType.TreasureGame)
                        {
                            // In rescue mode the horizontal and five-match powers draw the row
                            // from 1 upward, so row 0 is never chosen; the vertical and bomb
                            // powers can use any row in either mode.
                            gm.pieceManager.GetComponent<HorizontalPiece>().doPowerHorizontal(new int[] { Random.Range(0, gm.boardWidth), Random.Range(1, gm.boardHeight) });
                        }
                        else
                        {
                            gm.pieceManager.GetComponent<HorizontalPiece>().doPowerHorizontal(new int[] { Random.Range(0, gm.boardWidth), Random.Range(0, gm.boardHeight) });
                        }
                        
                    break;
                    case 1:

                        gm.pieceManager.GetComponent<VerticalPiece>().doPowerVertical(new int[] { Random.Range(0, gm.boardWidth), Random.Range(0, gm.boardHeight) });
                        
                    break;
                    case 2:
                       
                       
                        gm.pieceManager.GetComponent<BombPiece>().doPowerTMatch(new int[] { Random.Range(0, gm.boardWidth), Random.Range(0, gm.boardHeight) });

                    break;
                    case 3:
                       

                        if (cgt == CustomGameType.TreasureGame)
                        {
                            gm.pieceManager.GetComponent<SpecialFive>().doPower5Match(new int[] { Random.Range(0, gm.boardWidth), Random.Range(1, gm.boardHeight) });
                        }
                        else
                        {
                            gm.pieceManager.GetComponent<SpecialFive>().doPower5Match(new int[] { Random.Range(0, gm.boardWidth), Random.Range(0, gm.boardHeight) });
                        }

                    break;

                }
                counter++;
                // The wait comes after each power, so the ten powers play out over time rather
                // than all in one frame.
                yield return new WaitForSeconds(0.3f);
            }
        }

        /// <summary>
        /// Spends one assist on one random power at a random cell, using the same row rule as
        /// superAssist. With no assists left it only plays the bad-move sound.
        /// </summary>
        void assistClick()
        {
            if (assists > 0)
            {
                switch (Random.Range(0, 4))
                {
                    case 0:
                        
                        if (cgt == CustomGameType.TreasureGame)
                        {
                            gm.pieceManager.GetComponent<HorizontalPiece>().doPowerHorizontal(new int[] { Random.Range(0, gm.boardWidth), Random.Range(1, gm.boardHeight) });
                        }
                        else
                        {
                            gm.pieceManager.GetComponent<HorizontalPiece>().doPowerHorizontal(new int[] { Random.Range(0, gm.boardWidth), Random.Range(0, gm.boardHeight) });
                        }

                        
                        break;
                    case 1:
                       
                            gm.pieceManager.GetComponent<VerticalPiece>().doPowerVertical(new int[] { Random.Range(0, gm.boardWidth), Random.Range(0, gm.boardHeight) });

                        
                        break;
                    case 2:

                        gm.pieceManager.GetComponent<BombPiece>().doPowerTMatch(new int[] { Random.Range(0, gm.boardWidth), Random.Range(0, gm.boardHeight) });


                        break;
                    case 3:

                        if (cgt == CustomGameType.TreasureGame)
                        {
                            gm.pieceManager.GetComponent<SpecialFive>().doPower5Match(new int[] { Random.Range(0, gm.boardWidth), Random.Range(1, gm.boardHeight) });
                        }
                        else
                        {
                            gm.pieceManager.GetComponent<SpecialFive>().doPower5Match(new int[] { Random.Range(0, gm.boardWidth), Random.Range(0, gm.boardHeight) });
                        }

                       
                        break;

                }
                Utils.toastAdd("Assist Call!!");
                // Taken only after the power has fired; the status loop shows the new count within
                // 0.2 seconds.
                assists--;
            }
            else
            {
                gm.audioScript.badMoveSoundFx.play();
            }
        }

        /// <summary>
        /// Turns every panel that is not basic, minion, outpost, boss or treasure goal back into a
        /// basic panel with strength 0. Each cleared cell plays the resist animation and the defend
        /// sound. Unlike the life-loss clears, it creates no new pieces.
        /// </summary>
        void clearBadPanels()
        {
            Board curBoard;

            Board[,] boardArr = gm.board;
            int iLength = (boardArr).GetLength(0);
            int jLength = (boardArr).GetLength(1);
            for (int i = 0; i < iLength; i++)
            {
                for (int j = 0; j < jLength; j++)
                {
                    curBoard = (Board)boardArr[i, j];
                    if (  !(curBoard.panel.pnd is BasicPanel) &&  !(curBoard.panel.pnd is MinionPanel) &&  !(curBoard.panel.pnd is OutpostPanel) &&  !(curBoard.panel.pnd is BossPanel) &&  !(curBoard.panel.pnd is TreasureGoalPanel))
                    {

                        curBoard.panel.setType(gm.panelManager.GetComponent<BasicPanel>(), 0);


                        // arrayRef holds the cell's two board indices, which the animation takes
                        // as separate arguments.
                        gm.animScript.doAnim(animType.RESISTATTACK, curBoard.arrayRef[0], curBoard.arrayRef[1]);
                        gm.audioScript.defendedAttackFx.play();
                    }
                }
            }
        }

        /// <summary>
        /// Takes one life per no-more-moves event. With the two starting lives, the first event
        /// leaves 1 and clears the board for the mode; the second reaches 0 and starts game over.
        /// </summary>
        void customGameLiveChecker()
        {
            lives--;

            if (lives < 1)
            {
                // Turns off the manager's reset and plays the no-more-moves animation before the
                // game-over dialog.
                gm.allowReset = false;
                gm.animScript.doAnim(animType.NOMOREMOVES, 0, 0);
                // Invoke finds the method by its string name, so renaming customGameOver would
                // silently stop the game-over screen.
                Invoke("customGameOver", 2f);
            }
            else
            {
                switch (cgt)
                {
                        case CustomGameType.TreasureGame:
                         clearPostAndNinjas();
                    break;
                        case CustomGameType.BossGame:
                         clearAllExceptBoss();
                    break;
                }
            }

           
        }

        /// <summary>
        /// For each of num panels it tries up to 999 random cells and converts the first basic
        /// panel it finds to pd with strength - 1. A panel that finds no free cell is skipped
        /// without notice, so a crowded board can get fewer panels than asked for.
        /// </summary>
        private void createRandomPanels(int num, PanelDefinition pd, int strength)
        {
            int i = 0;
            int randX = 0;
            int randY = 0;

            for (int j = 0; j < num; j++)
            {
                for (; i < 999; i++)
                {
                    // Unlike createBossPanel, the full width and height are used, since a single
                    // panel needs no room beside it.
                    randX = Random.Range(0, gm.boardWidth);
                    randY = Random.Range(0, gm.boardHeight);

                    if (gm.board[randX, randY].panel.pnd is BasicPanel)
                    {
                        gm.board[randX, randY].panel.setType(pd, strength - 1);
                        PathologicalGames.PoolManager.Pools["Particles"].Spawn(spawnPanelAnim.transform, gm.board[randX, randY].position, Quaternion.identity);
                        break;
                    }

                }
                // The try counter is reset, so each panel gets its own 999 attempts.
                i = 0;
            }
        }

        

    #endregion

        /// <summary>
        /// Sets the number of active piece types. It then rerolls every filled cell's piece type
        /// within 0..num-1 and removes any matches this creates. Finally it calls dressMe on each
        /// piece that is still filled, so the visuals match the final types.
        /// </summary>
        void resetBoardPieceType(int num)
        {

            gm.NumOfActiveType = num;

            #region Clear Board

            Board curBoard;

            Board[,] boardArr = gm.board;
            int iLength = (boardArr).GetLength(0);
            int jLength = (boardArr).GetLength(1);
            for (int i = 0; i < iLength; i++)
                for (int j = 0; j < jLength; j++)
                {
                    curBoard = (Board)boardArr[i, j];
                    if (curBoard.isFilled)
                    {
                        // Random.Range excludes its upper bound, so the types are 0 to
                        // NumOfActiveType - 1.
                        curBoard.piece.slotNum = Random.Range(0, gm.NumOfActiveType);
                    }
                }

            // Removes matches that the rerolled types happened to form, before the board is
            // redrawn.
            gm.eliminateCurrentMatches();
            #endregion

            #region Clear Board

            Board curBoard1;

            Board[,] boardArr1 = gm.board;
            int iLength1 = (boardArr1).GetLength(0);
            int jLength1 = (boardArr1).GetLength(1);
            for (int i = 0; i < iLength1; i++)
                for (int j = 0; j < jLength1; j++)
                {
                    curBoard1 = (Board)boardArr1[i, j];
                    if (curBoard1.isFilled)
                    {
                          // The second pass runs after the elimination, so only the pieces that
                          // remain are redrawn.
                          curBoard1.piece.dressMe();
                    }
                }

            
            #endregion
            
        }

        /// <summary>
        /// Shows the final rescue or kill count in a dialog; byebye is passed as the callback that
        /// leaves the mode.
        /// </summary>
        void customGameOver()
        {
            switch (cgt)
            {
                case CustomGameType.TreasureGame:
                Utils.displayThis(byebye, "You managed to rescue " + currentCollectedTreasure +  " civilians!");
                break;

                case CustomGameType.BossGame:
                Utils.displayThis(byebye, "You managed to kill " + currentKills + " Bosses!");
                break;
            }
        }

        void byebye()
        {
            // Loads the main menu scene with 0.2-second fades to and from black.
            AutoFade.LoadLevel("Menu - Main", 0.2f, 0.2f, Color.black);
        }
}
