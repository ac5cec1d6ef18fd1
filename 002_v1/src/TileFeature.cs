/*
 * Bit flags for tile features, so one tile can hold several, e.g. Cage|WallLeft = 1 + 8 = 9.
 */
using System;
using UnityEngine;


[Flags]
public enum TileFeature
{
    None        = 0,
    Cage        = 1,
    PortalIn    = 2,
    PortalOut   = 4,
    WallLeft    = 8,
    WallRight   = 16,
    WallTop     = 32,
    WallBottom  = 64
}
