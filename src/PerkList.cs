/*
 * Holds one global static reference to a PerkScrollController, which starts out null.
 */
using UnityEngine;


public static class PerkList
{

	public static PerkScrollController control = null;
}
