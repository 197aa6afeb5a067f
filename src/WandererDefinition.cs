/*
 * Holds only an actingTurn flag, false by default; the constructor does nothing.
 */
using UnityEngine;

public class WandererDefinition
{
	

	public bool actingTurn = false;
	

	public WandererDefinition ()
	{
	}
	
}
