using UnityEngine;

/// <summary>
/// The current battle's managers, set when they wake, and the cell-size helpers for sprites.
/// </summary>
public static class JMFUtils
{
	public static GameManager gm;
	public static WinningConditions wc;
	public static CustomGameMode cgm;

	public const float padding = 0.9f;

	public static Vector3 oneBoxSize ()
	{
		return new Vector3 (gm.size, gm.size, 0);
	}

	public static void autoScalePadded (GameObject obj)
	{
		obj.transform.localScale = Vector3.one * (gm.size * padding);
	}

	public static void autoScaleMultiplier (GameObject obj, int multiplier)
	{
		obj.transform.localScale = Vector3.one * (gm.size * multiplier);
	}
}
