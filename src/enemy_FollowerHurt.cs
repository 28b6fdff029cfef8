/*
 * Sends a fixed damage of 4 to the base enemy_hurt, whatever damage it is given. When close is
 * false, a hit interrupts the gun's volley, and when the hurt ends, BeginFollow restarts
 * following.
 */
using UnityEngine;

public class enemy_FollowerHurt : enemy_hurt {

    private enemy_FollowerShoot _gun;

    public override void initialize()
    {
        base.initialize();
        _gun = GetComponent<enemy_FollowerShoot>();
    }

    public override void hurt_enter(GameObject g, float damage)
    {
        base.hurt_enter(g, 4);

        if (!close)
        {
            _gun.InterruptFire();
        }
        
    }
    public override void hurt_exit(GameObject g, float damage)
    {
        base.hurt_exit(g, 4);
        _gun.BeginFollow();

    }
}
