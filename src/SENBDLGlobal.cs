using UnityEngine;

/// <summary>
/// Holds the main cube whose glow colour the orbiting cubes invert.
/// </summary>
public static class SENBDLGlobal
{
    public static SENBDLMainCube mainCube;
}
