/*
 * Adds no members; everything it does comes from _EnemyBodyHurt.
 */
using UnityEngine;

public class enemyEye_bodyReflsh : _EnemyBodyHurt {

}
