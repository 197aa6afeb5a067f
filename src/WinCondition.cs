/*
 * Three win condition kinds: SCORE is 0, TIME is 1 and SURVIVAL is 2.
 */
using UnityEngine;

public enum WinCondition
{
	SCORE,
	TIME,
	SURVIVAL
};
