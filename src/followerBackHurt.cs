/*
 * Handles hits on a follower's back only while its gun is following. Entry cancels the follow and
 * plays the hurt animation. Exit deals a fixed 7 damage, closes, and stops following.
 */
using UnityEngine;

public class followerBackHurt : _EnemyBodyHurt
{
    public enemy_FollowerShoot _gun;
    public override void hurt_enter(GameObject g)
    {
        if (_gun.followFlag)
        {
            //防止连续攻击
            if (!hurt.anim.hurtFlag)
                hurt.close = false;

            base.hurt_enter(g);
            _gun.cancelFollow();
            hurt.anim.hurt();
        }
    }
    public override void hurt_exit(GameObject g,float damage)
    { 
        if (_gun.followFlag)
        {
            base.hurt_exit(g,7);
            hurt.close = true;
            _gun.followFlag = false;
        }
       

    }
}
