/*
 * Each flag is one bit of the top byte, so flags combine by OR: FlipX|Rot90 is 0x05000000.
 */
using UnityEngine;

[System.FlagsAttribute]
public enum tk2dTileFlags {
    None = 0,
    FlipX = 0x01000000,
    FlipY = 0x02000000,
    Rot90 = 0x04000000
}
