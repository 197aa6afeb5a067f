/*
 * Eleven game-mode kinds with implicit values from 0 to 10.
 */
using UnityEngine;

public enum WinningGroup
{
     CustomGame,

     TimedGame,
     MaxMovesGame,
	
	
	ShadedWithMaxMoves,
	ShadedWithMaxTime,
	
	
	getTypesGameWithMaxMoves,
	getTypesGameWithMaxTime,
	
	/// <summary>
	/// In this pair the time-limited entry comes first, so it is 7 and the moves entry is 8.
	/// </summary>
	getTreasureGameWithMaxTime,
	getTreasureWithMaxMoves,
	
	bossFightWithMaxTime,
	bossFightWithMaxMoves

};
