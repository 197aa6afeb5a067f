/*
 * Five stat button kinds with implicit values, from STAMINA = 0 through CONTROL = 4.
 */
using UnityEngine;


public enum StatButton
	{
		STAMINA,
		CHI,
		LUCK,
		RESET,
		CONTROL
	};
