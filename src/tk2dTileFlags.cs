using UnityEngine;
using System;

/// <summary>
/// Tile flags.
/// </summary>
[System.FlagsAttribute]
public enum tk2dTileFlags : int
{
    None = 0,
    /// <summary>
    /// Flags use bits 24-26, so FlipX | Rot90 equals 0x05000000.
    /// </summary>
    FlipX = 1 << 0x18,
    FlipY = 1 << 0x19,
    Rot90 = 1 << 0x1A,
}
