/*
 * Star states with implicit values: LOCKED is 0, NONE is 1 and THREE is 4.
 */
using UnityEngine;

public enum StarReached
	{
		LOCKED,
		NONE,
		ONE,
		TWO,
		THREE
	};
