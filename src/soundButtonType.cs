/*
 * Four sound button kinds: FX_ON is 0, FX_OFF 1, MUSIC_ON 2 and MUSIC_OFF 3.
 */
using UnityEngine;

public enum soundButtonType
{
		FX_ON,
		FX_OFF,
		MUSIC_ON,
		MUSIC_OFF
};
