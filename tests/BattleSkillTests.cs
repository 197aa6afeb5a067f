/*
 * Checks how character skills act in battle. The tests cover colours and powers at the start,
 * swaps made while the board settles, Meditation's timing, the Persuader, Stamina and Chi, and
 * luck against attacks. Each test chooses a character slot and perks through Battle.Use, and
 * Dispose restores the character.
 */
using System;
using UnityEngine;
using Xunit;
using static Battle;

public class BattleSkillTests : IDisposable
{
	public void Dispose () { Restore (); }

	// Seishin Ninja's hidden Seishin Element takes one more colour away; Tobu Ninja's places ten more powers.
	[Theory]
	[InlineData (3, 4, 5)]
	[InlineData (4, 5, 15)]
	public void SkillsBeforeAndAtTheStartShapeTheBoard (int character, int colours, int powers)
	{
		Use (character, new Perks[] { P<ReduceOneType> (), P<BasicMasteryPerk> (), P<NonResetPower> (), P<SpawnCoinsPerk> (), P<StartWithSpecial> () });
		Load ("MaxMovesGame");
		Assert.Equal (colours, gm.NumOfActiveType);
		// Colours are slot numbers from 0, so no piece may reach the count itself.
		Assert.Equal (0, Count (b => b.piece.slotNum >= colours));
		Assert.Equal (powers, Count (b => b.piece.pd.isSpecial));
		Assert.Equal (50, Def<NormalPiece> ().scorePerCube);
		Assert.Equal (1, Def<CoinPiece> ().chance);
		Assert.True (Def<HorizontalPiece> ().ignoreReset && Def<VerticalPiece> ().ignoreReset && Def<BombPiece> ().ignoreReset
			&& Def<SpecialFive> ().ignoreReset && Def<SpecialSix> ().ignoreReset);
		// A level with three colours keeps them: Skillful and Seishin Element stop at the minimum.
		gm.NumOfActiveType = 3;
		// Running the pre-start relay again on a three-colour board must not take a colour below
		// three.
		JMFRelay.onPreGameStart ();
		Assert.Equal (3, gm.NumOfActiveType);
	}

	[Fact]
	public void QuickReactionLetsMovesInWhileTheBoardSettlesAndHiddenWeaponsReadsTheCombo ()
	{
		Use (0, new Perks[] { P<MoveWithoutWait> (), P<SpecialCombo> () });
		Load ("MaxMovesGame");
		Begin ();
		wc.allowedMoves = 50;
		int moves = 0;
		// Swipes without settling until the combo reaches 6 or 40 swipes are made. Each swipe
		// waits at most 20 steps for the combo to change.
		for (; gm.currentCombo < 6 && moves < 40; moves++) {
			int combo = gm.currentCombo;
			Swipe ();
			Assert.True (gm.currentCombo >= combo);
			for (int n = 0; n < 20 && gm.currentCombo == combo; n++) Host.Step ();
		}
		Assert.False (gm.isSettled);
		// Every swipe made while the board was unsettled must still cost exactly one move.
		Assert.Equal (50 - moves, wc.allowedMoves);
		Settle ();
		Assert.Contains ("Skills : Hidden Weapon!", Toasts ());
	}

	[Fact]
	public void MeditationGivesAPowerEveryTenMoves ()
	{
		Use (0, new Perks[] { P<MovesCreateSpecial> () });
		Load ("MaxMovesGame");
		Begin ();
		for (int i = 0; i < 9; i++) Move ();
		Assert.DoesNotContain ("Meditation", Toasts ());
		Move ();
		Assert.Contains ("Skill : Meditation!", Toasts ());
	}

	[Fact]
	public void PersuaderSendsGeishasAwayOnlyAfterAMove ()
	{
		Use (0, new Perks[] { P<NoGeishasPerk> () });
		Load ("MaxMovesGame");
		// Fills the top row with eight wanderers before the start.
		for (int x = 0; x < 8; x++) gm.board[x, 7].createObject (Def<WandererPiece> (), 0);
		Begin ();
		gm.notifyBoardHasChanged ();
		Settle ();
		// After a settle with no move, all eight are still there.
		Assert.Equal (8, Of<WandererPiece> ());
		Move ();
		Assert.InRange (Of<WandererPiece> (), 1, 7);
	}

	[Fact]
	public void StaminaAddsLivesInSurvivalWithSurvivalistAndChiAddsToEachGain ()
	{
		Use (0, new Perks[] { P<ExtraLife> () }, new[] { I<CollectOneItem> () });
		for (int i = 0; i < 4; i++) Player1.chr.increaseStamina ();
		Load ("treasure");
		// Four stamina points give four lives in the "treasure" battle.
		Assert.Equal (4, JMFUtils.cgm.lives);
		Player1.chr.resetStats ();
		Player1.chr.increaseChi ();
		Player1.chr.increaseChi ();
		Load ("MaxMovesGame");
		// No survival manager exists in a move-limited battle.
		Assert.False (JMFUtils.cgm);
		Begin ();
		Scene.Click ("Item1");
		Tap (4, 4);
		// With two Chi points the single-cell tap must score 10 + 3 * 4 = 22.
		Assert.Equal (10 + 3 * 4, gm.score);
	}

	[Fact]
	public void LuckyCharmAndRouninArmorWithLuckResistEveryAttack ()
	{
		Use (6, new Perks[] { P<ExtraLuckPerk> (), P<Masochist> () });
		Load ("MaxMovesGame");
		// The luck modifier is 40 before eleven luck points are added, and still 40 after.
		Assert.Equal (40, JMFRelay.luckModifierNum);
		for (int i = 0; i < 11; i++) Player1.chr.increaseLuck ();
		Load ("bossFightWithMaxMoves");
		Assert.Equal (40, JMFRelay.luckModifierNum);
		int money = Player1.getMoney ();
		Begin ();
		for (int i = 0; i < 8; i++) Move ();
		// Eight moves of a boss fight must leave no obstacle panel and pay nothing to Masochist,
		// and the player must be flagged as having resisted.
		Assert.Equal (0, Panels<RockPanel> () + Panels<FrostPanel> () + Panels<LockedPanel> () + Panels<TrapPanel> ());
		Assert.Equal (money, Player1.getMoney ());
		Assert.True (Player1.resistedAttack);
	}
}
