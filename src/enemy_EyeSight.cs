/*
 * On initialize, stores the enemy_EyeAnim found on this object or a parent in eAnim.
 */
using UnityEngine;

public class enemy_EyeSight : _EnemySight {

    public override void initialize()
    {
        eAnim = GetComponentInParent<enemy_EyeAnim>();
    }






   



}
