/*
 * Fills the base mode's references for the eye enemy from fixed child paths under "model/Bone001"
 * and from child components. If the ChamferCyl001 path is missing, Find returns null and the
 * GetComponent call throws.
 */
using UnityEngine;

public class enemy_EyeMove : _EnemyMode {

    public override void initialize()
    {
        animEye = transform.Find("model/Bone001/Sphere001");
        enemyBody = transform.Find("model/Bone001/ChamferCyl001").GetComponent<_EnemyBodyHurt>();
        eye = GetComponentInChildren<enemy_EyeSight>();
        gun = GetComponentInChildren<enemy_EyeShoot>();
        hearing = GetComponentInChildren<enemy_EyeHearing>();

        anim = GetComponent<enemy_EyeAnim>();
    }
    
    
}
