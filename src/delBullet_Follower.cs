/*
 * Sends a follower bullet back to its pool, lets the gun that fired it recheck its remaining
 * bullets, and clears the bullet's follow and up flags for reuse.
 */
using UnityEngine;

public class delBullet_Follower : delBullet_eye {

    public enemy_FollowerShoot _gun;

	public override void visualDestroy()
    {
        objectPools.instance.delete("bullet_Follower", gameObject);
        if (_gun != null)
        {
            // checkList ends the gun's follow phase once none of its bullets are active.
            _gun.checkList();
        }

        Reset();

        
    }

    public override void Reset()
    {
        base.Reset();

        followBullet fb = GetComponent<followBullet>();

        fb.followFlag = false;
        fb.upFlag = true;
    }

}
