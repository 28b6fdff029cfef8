/*
 * Sets the pool key to "bullet_eye" and calls shoot right away, then every shootRate seconds.
 */
using UnityEngine;

public class enemy_EyeShoot : _EnemyShoot {

	public override void initialize()
    {
        key = "bullet_eye";
        InvokeRepeating("shoot", 0, shootRate);
    }
    
    
    
    
}
