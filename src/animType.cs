/*
 * Seventeen animation kinds with implicit values, from GLOBALDESTROY = 0 through RESISTATTACK =
 * 16.
 */
using UnityEngine;

public enum animType
{
		GLOBALDESTROY,		
		NOMOREMOVES,
		
		ARROWH,
		ARROWV,
		ARROWVH,
		ARROWTX,
		STAR,
		RAINBOW,
		BOMB,
		ROCKHIT,	
			LOCKHIT,
			ICEHIT,
			SHADEHIT,
			SHADEHITBLUE,
			CONVERTSPEC,
			TREASURECOLLECTED,
			RESISTATTACK
};
