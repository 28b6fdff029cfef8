using UnityEngine;

/// <summary>
/// The main cube of the bloom demo; it carries the glow colour and puts itself in SENBDLGlobal when
/// it wakes.
/// </summary>
public class SENBDLMainCube : MonoBehaviour
{
    public Color glowColor;

    void Awake()
    {
        SENBDLGlobal.mainCube = this;
    }
}
