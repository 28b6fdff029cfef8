/*
 * Overrides initialize with an empty body, so the eye enemy's hearing does no setup of its own.
 */
using UnityEngine;

public class enemy_EyeHearing : _EnemyHearing {

    public override void initialize()
    {
    }
    
    
    
}
