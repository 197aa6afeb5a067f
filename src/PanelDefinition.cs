using UnityEngine;

/// <summary>
/// A kind of cell: one component on GameManager.panelManager, shared by every cell of that kind.
/// The defaults answer as a plain cell does.
/// </summary>
public abstract class PanelDefinition : MonoBehaviour
{
	public virtual void onGameStart (Board board)
	{
	}

	/// <summary>Called when a panel becomes this kind (BoardPanel.setType).</summary>
	public virtual void onPanelCreate (BoardPanel bp)
	{
	}

	/// <summary>Called when a panel of this kind breaks.</summary>
	public virtual void onPanelDestroy (BoardPanel bp)
	{
	}

	public virtual void onPlayerMove (BoardPanel bp)
	{
	}

	public virtual void onBoardStabilize (BoardPanel bp)
	{
	}

	/// <summary>
	/// A hit on the cell (its piece cleared, or a power over it). Costs one durability; below zero
	/// the panel breaks: onPanelDestroy, then it becomes a BasicPanel. The durability is left below
	/// zero, so a caller of base.gotHit (OutpostPanel) can tell it broke. True: the hit was taken.
	/// </summary>
	public virtual bool gotHit (BoardPanel bp)
	{
		bp.durability--;
		playAudioVisuals (bp);
		if (bp.durability < 0) {
			onPanelDestroy (bp);
			bp.setType (JMFUtils.gm.panelManager.GetComponent<BasicPanel> (), bp.durability);
		}
		return true;
	}

	/// <summary>Damage from a piece cleared next to this cell (asked of solid panels only).</summary>
	public virtual bool splashDamage (BoardPanel bp)
	{
		return false;
	}

	/// <summary>Whether a piece may fall into this cell.</summary>
	public virtual bool allowsGravity (BoardPanel bp)
	{
		return true;
	}

	public virtual bool isMatchable (BoardPanel bp)
	{
		return true;
	}

	public virtual bool isSwitchable (BoardPanel bp)
	{
		return true;
	}

	public virtual bool isDestructible (BoardPanel bp)
	{
		return true;
	}

	/// <summary>Whether the piece of this cell may fall out of it into the cell below (along gravity).</summary>
	public virtual bool isStealable (BoardPanel bp)
	{
		return true;
	}

	/// <summary>Whether the cell takes a piece.</summary>
	public virtual bool isFillable (BoardPanel bp)
	{
		return true;
	}

	/// <summary>An obstacle: splashed by the pieces cleared next to it.</summary>
	public virtual bool isSolid (BoardPanel bp)
	{
		return false;
	}

	public virtual void playAudioVisuals (BoardPanel bp)
	{
	}

	protected void showAnim (BoardPanel bp, animType type)
	{
		JMFUtils.gm.animScript.doAnim (type, bp.master.arrayRef[0], bp.master.arrayRef[1]);
	}
}

/// <summary>A plain cell; hits do nothing to it.</summary>
public class BasicPanel : PanelDefinition
{
	public override bool gotHit (BoardPanel bp)
	{
		return false;
	}
}

/// <summary>Bamboo: holds no piece, solid; splash and power hits break it over its durability.</summary>
public class RockPanel : PanelDefinition
{
	public override bool splashDamage (BoardPanel bp)
	{
		return gotHit (bp);
	}

	public override bool allowsGravity (BoardPanel bp)
	{
		return false;
	}

	public override bool isMatchable (BoardPanel bp)
	{
		return false;
	}

	public override bool isSwitchable (BoardPanel bp)
	{
		return false;
	}

	public override bool isDestructible (BoardPanel bp)
	{
		return false;
	}

	public override bool isStealable (BoardPanel bp)
	{
		return false;
	}

	public override bool isFillable (BoardPanel bp)
	{
		return false;
	}

	public override bool isSolid (BoardPanel bp)
	{
		return true;
	}

	public override void playAudioVisuals (BoardPanel bp)
	{
		showAnim (bp, animType.ROCKHIT);
	}
}

/// <summary>Ice: its piece neither swaps nor falls; a match or a hit on it breaks a layer.</summary>
public class FrostPanel : PanelDefinition
{
	public override bool isSwitchable (BoardPanel bp)
	{
		return false;
	}

	public override bool isStealable (BoardPanel bp)
	{
		return false;
	}

	public override void playAudioVisuals (BoardPanel bp)
	{
		showAnim (bp, animType.ICEHIT);
	}
}

/// <summary>A lock: its piece can't be swapped (nor fall); a match on it breaks the lock.</summary>
public class LockedPanel : PanelDefinition
{
	public override bool isSwitchable (BoardPanel bp)
	{
		return false;
	}

	public override bool isStealable (BoardPanel bp)
	{
		return false;
	}

	public override void playAudioVisuals (BoardPanel bp)
	{
		showAnim (bp, animType.LOCKHIT);
	}
}

/// <summary>A trap set by an enemy attack; behaves as a lock.</summary>
public class TrapPanel : PanelDefinition
{
	public override bool isSwitchable (BoardPanel bp)
	{
		return false;
	}

	public override bool isStealable (BoardPanel bp)
	{
		return false;
	}

	public override void playAudioVisuals (BoardPanel bp)
	{
		showAnim (bp, animType.LOCKHIT);
	}
}

/// <summary>The civilians' goal: a civilian that lands here is rescued. Otherwise a plain cell.</summary>
public class TreasureGoalPanel : PanelDefinition
{
	public override bool gotHit (BoardPanel bp)
	{
		return false;
	}
}

/// <summary>The red zone of the shaded battles, cleared by a match (or a hit) on it.</summary>
public class ShadedPanel : PanelDefinition
{
	public override void playAudioVisuals (BoardPanel bp)
	{
		showAnim (bp, animType.SHADEHIT);
	}
}
