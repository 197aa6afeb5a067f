/*
 * Power kinds with implicit values, from NONE = 0 through POW6 = 5.
 */
using UnityEngine;

public enum PowerType
{
	NONE,
	POWH,
	POWV,
	POWT,
	POW5,
	POW6
	
};
