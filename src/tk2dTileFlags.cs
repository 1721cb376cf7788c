using System;

/// <summary>
/// Flag bits 24 to 26 mark flip X, flip Y and 90-degree rotation, and they combine with OR; None is
/// 0.
/// </summary>
[Flags]
public enum tk2dTileFlags
{
    None = 0,
    FlipX= 0x1000000,
    FlipY=0x2000000,
    Rot90= 0x4000000,
}
