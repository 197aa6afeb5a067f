/*
 * These bit flags sit in the top byte and can be combined, so FlipX | Rot90 gives 0x05000000.
 */
using UnityEngine;
using System;

[Flags]
public enum tk2dTileFlags
{
    None = 0x00000000,
    FlipX = 0x01000000,
    FlipY = 0x02000000,
    Rot90 = 0x04000000,
}
