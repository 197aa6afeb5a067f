/*
 * Builds, in code, the objects of one battle scene, ready for Unity's frame loop to wake them. The
 * GameManager's object is filled while inactive, and its board is made and given its set panels
 * before Start runs. Start then keeps those cells and fills only the rest. The start and end
 * displays and three item slots follow, and the survival kinds add a CustomGameMode and a wider
 * boss ladder. Program's level-load hook calls Build each time the battle scene loads.
 */
using System;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Builds, in code, the objects a battle scene holds, wired as a level designer would in the
/// editor. KIND is a WinningGroup name, or "treasure" or "boss" for the survival modes.
/// </summary>
public static class BattleScene
{
	public static GameManager Build (string kind)
	{
		bool survival = kind == "treasure" || kind == "boss";
		// Any kind other than the two survival names must be a WinningGroup member's name, or
		// Enum.Parse throws.
		var group = survival ? WinningGroup.CustomGame : Enum.Parse<WinningGroup> (kind);

		new GameObject ("tk2dCamera").AddComponent<Camera> ();
		new GameObject ("Panels").AddComponent<SpawnPool> ().poolName = "Panels";
		new GameObject ("Particles").AddComponent<SpawnPool> ().poolName = "Particles";
		new GameObject ("MenuController").AddComponent<MenuController> ();

		var pieces = new GameObject ("PieceManager");
		foreach (var t in new[] { typeof (NormalPiece), typeof (HorizontalPiece), typeof (VerticalPiece), typeof (BombPiece),
			typeof (SpecialFive), typeof (SpecialSix), typeof (CoinPiece), typeof (WandererPiece), typeof (CivilianPiece) })
			pieces.AddComponent (t);
		var panels = new GameObject ("PanelManager");
		foreach (var t in new[] { typeof (BasicPanel), typeof (RockPanel), typeof (FrostPanel), typeof (LockedPanel), typeof (TrapPanel),
			typeof (TreasureGoalPanel), typeof (ShadedPanel), typeof (SpawnPanel), typeof (aTemplate3) })
			panels.AddComponent (t);
		// Both minion kinds get the same faces, equipment and abilities from minions below.
		minions (panels.AddComponent<MinionPanel> ());
		minions (panels.AddComponent<ElectricMinionPanel> ());
		var boss = panels.AddComponent<BossPanel> ();
		boss.bossGUI = Host.NewPrefab ("Boss");
		boss.bossGUI.AddComponent<tk2dUIItem> ();
		Host.NewPrefab ("Sprite", boss.bossGUI).AddComponent<tk2dSprite> ();
		Host.NewPrefab ("Health", boss.bossGUI).AddComponent<tk2dTextMesh> ();
		// This single boss definition stands for the non-survival boss fights; survival replaces
		// it further down.
		boss.abilities = new[] { new BossDefinition { canMove = true, causesBamboo = true, causesIce = true, causesMinions = true, hpMax = 20 } };
		boss.bossMoveAnim = effect ("BossMove"); boss.bossActAnim = effect ("BossAct"); boss.bossAttackAnim = effect ("BossAttack");
		boss.bossGotHitAnim = effect ("BossHit"); boss.bossDieAnim = effect ("BossDie");
		var outpost = panels.AddComponent<OutpostPanel> ();
		outpost.breakAnim = effect ("OutpostBreak");
		outpost.gotHitAnim = effect ("OutpostHit");

		// The manager's object stays inactive while it is filled, so each script wakes with its settings.
		var manager = new GameObject ("GameManager");
		// Awake on GameManager sets JMFUtils.gm and clears the relay listeners; it runs only at
		// SetActive(true), when every field below is already set.
		manager.SetActive (false);
		var wc = manager.AddComponent<WinningConditions> ();
		wc.gameType = group;
		wc.TimeGiven = 90;
		wc.allowedMoves = 20;
		wc.startMessage = "Survive as long as you can~!";
		wc.timeText = text ("Time", "");
		wc.movesText = text ("Moves", "");
		wc.scoreText = text ("Score", "");
		wc.starMilestone = new[] { new GameObject ("Star1"), new GameObject ("Star2"), new GameObject ("Star3") };
		wc.numOfTreasures = 3; wc.maxOnScreen = 2; wc.chanceToSpawn = 20;
		wc.typesToCollect = new[] { 0, 1 };
		wc.numToCollect = new[] { 15, 15 };
		var lr = manager.AddComponent<LevelRewards> ();
		lr.oneStarRewards = new LevelRewards.OneStarRewards ();
		lr.twoStarRewards = new LevelRewards.TwoStarRewards ();
		lr.threeStarRewards = new LevelRewards.ThreeStarRewards ();
		lr.basicRewards = new LevelRewards.BasicRewards ();
		lr.unlockables = new UnityEngine.Object[0];
		var gm = manager.AddComponent<GameManager> ();
		gm.pieceManager = pieces;
		gm.panelManager = panels;
		gm.audioScript = manager.AddComponent<JMFSoundScript> ();
		gm.animScript = manager.AddComponent<JMFAnimScript> ();
		// The banner is hidden until the no-more-moves animation shows it.
		gm.animScript.noMoreMovesBanner = text ("NoMoreMoves", "No more moves!").gameObject;
		gm.animScript.noMoreMovesBanner.SetActive (false);
		manager.SetActive (true);

		// Called before Start, so Start's createBoard finds an 8 by 8 board and keeps it. Because
		// hasStarted is still false, the setType calls below start no resolve.
		gm.createBoard ();
		switch (group) {
		case WinningGroup.bossFightWithMaxMoves:
		case WinningGroup.bossFightWithMaxTime:
			// The boss is at (3, 4) with durability -1, the minions at (1, 1) and (6, 1), and the
			// outpost at (0, 7), the top-left cell, since y grows upward.
			gm.board[3, 4].panel.setType (boss, -1);
			gm.board[1, 1].panel.setType (panels.GetComponent<MinionPanel> (), 1);
			gm.board[6, 1].panel.setType (panels.GetComponent<MinionPanel> (), 1);
			gm.board[0, 7].panel.setType (outpost, 2);
			break;
		case WinningGroup.ShadedWithMaxMoves:
		case WinningGroup.ShadedWithMaxTime:
			// x runs from 2 to 5, shading four cells of row 3.
			for (int x = 2; x < 6; x++)
				gm.board[x, 3].panel.setType (panels.GetComponent<ShadedPanel> (), 0);
			break;
		}

		var start = new GameObject ("StartGameDisplay").AddComponent<StartGameDisplay> ();
		start.wc = wc;
		start.readyObj = new GameObject ("Ready");
		start.startObj = new GameObject ("Go");
		start.objectiveText = text ("Objective", "");
		button ("Start", start.gameObject, "executeClickFromStartButton", start.gameObject);
		// The target is null, so the click sends its message to no set object.
		button ("GiveUp", null, "executeGiveUpButton").gameObject.AddComponent<LevelButton> ();

		var endObj = new GameObject ("EndGameDisplay");
		// Held inactive, like the manager, so EndGameDisplay wakes with wc, lr and its texts set.
		// Its children are made under the inactive parent too.
		endObj.SetActive (false);
		var end = endObj.AddComponent<EndGameDisplay> ();
		end.wc = wc;
		end.lr = lr;
		end.nextTextObj = text ("NextText", "Continue", endObj);
		end.endTextObj = text ("EndMessage", "", endObj);
		end.rewardTextObj = text ("Rewards", "", endObj);
		end.nextUIItem = button ("Next", null, "executeContinueButton", endObj);
		end.nextUIItem.gameObject.AddComponent<LevelButton> ();
		for (int i = 0; i < 3; i++) end.star[i] = child ("StarSlot" + (i + 1), endObj).transform;
		endObj.SetActive (true);

		// Slots are numbered 1 to 3. Each slot's own object carries the button, because a null
		// name puts the tk2dUIItem on the parent.
		for (int slot = 1; slot <= 3; slot++) {
			var item = new GameObject ("Item" + slot);
			item.SetActive (false);
			var use = item.AddComponent<ItemUse> ();
			use.itemSlotNum = slot;
			child ("Icon", item).AddComponent<tk2dSprite> ();
			text ("Quantity", "", item);
			button (null, item, "clickedThis", item);
			item.SetActive (true);
		}

		if (survival) {
			// Survival draws each boss from the first 1, 3, 5, 7, then 8 abilities as the kills grow.
			boss.abilities = new BossDefinition[8];
			// Tracing the flags: ability 0 only moves and causes bamboo, ability 1 adds ice, 2
			// lock, 3 minions, 4 trap, 6 teleport, and 7 gravity.
			for (int i = 0; i < 8; i++)
				boss.abilities[i] = new BossDefinition { canMove = true, canTeleport = i > 5, causesBamboo = true, causesIce = i > 0,
					causesLock = i > 1, causesMinions = i > 2, causesTrap = i > 3, causesGravity = i > 6, hpMax = 20 };
			var modeObj = new GameObject ("CustomGameMode");
			modeObj.SetActive (false);
			var mode = modeObj.AddComponent<CustomGameMode> ();
			// Only "boss" gives BossGame; "treasure" gives TreasureGame.
			mode.cgt = kind == "boss" ? CustomGameMode.CustomGameType.BossGame : CustomGameMode.CustomGameType.TreasureGame;
			mode.spawnPanelAnim = effect ("SpawnPanel");
			mode.objectiveLbl = text ("ObjectiveLabel", "");
			mode.objectiveTxt = text ("ObjectiveCount", "");
			mode.livesLbl = text ("LivesLabel", "");
			mode.livesTxt = text ("Lives", "");
			mode.assistUIItem = button ("Assist", null, null);
			mode.assistBg = new GameObject ("AssistBg").AddComponent<tk2dSprite> ();
			mode.assistTxt = text ("Assists", "");
			modeObj.SetActive (true);
		}
		return gm;
	}

	static void minions (MinionPanel panel)
	{
		// Private abilities field below: GetField on typeof(MinionPanel) finds it, and SetValue
		// stores it on whichever of the two minion components is passed in.
		panel.faces = new[] { effect ("DeadFace"), effect ("Face1"), effect ("Face2") };
		panel.equipments = new[] { effect ("Teleport"), effect ("Bamboo"), effect ("Ice"), effect ("Lock"), effect ("Summon"), effect ("Trap") };
		panel.enemyMoveAnim = effect ("EnemyMove"); panel.enemyActAnim = effect ("EnemyAct");
		panel.enemyGotHitAnim = effect ("EnemyHit"); panel.enemyDieAnim = effect ("EnemyDie");
		// Set in the editor: the field is private and serialized.
		typeof (MinionPanel).GetField ("abilities", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (panel, new[] {
			new EnemyDefinition { canMove = true, canAttack = true, causesBamboo = true, causesLock = true, causesTraps = true },
			new EnemyDefinition { canTeleport = true, canAttack = true, causesIce = true, causesGravity = true } });
	}

	/// <summary>Missing art: a blank object stands for each effect and model.</summary>
	static GameObject effect (string name)
	{
		return Host.NewPrefab (name);
	}

	static GameObject child (string name, GameObject parent)
	{
		var go = new GameObject (name);
		// With a null parent the object stays at the scene root, so Program prints the text's name
		// without a parent prefix.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static tk2dTextMesh text (string name, string value, GameObject parent = null)
	{
		var mesh = child (name, parent).AddComponent<tk2dTextMesh> ();
		// Program's settle skips empty texts, so a label built with "" is printed only once the
		// game fills it.
		mesh.text = value;
		return mesh;
	}

	static tk2dUIItem button (string name, GameObject target, string method, GameObject parent = null)
	{
		// A null name puts the item on parent itself, which then must not be null.
		var go = name == null ? parent : child (name, parent);
		var item = go.AddComponent<tk2dUIItem> ();
		item.sendMessageTarget = target;
		// A null method is stored as an empty string.
		item.SendMessageOnClickMethodName = method ?? "";
		return item;
	}
}
