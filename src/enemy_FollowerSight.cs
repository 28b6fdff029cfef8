/*
 * Judges whether the follower enemy sees the player from turnEye. It always updates distance.
 * Within eyeRange and while not firing, it sets cos and turnAble from the player's angle to the
 * parent's right axis. It returns true only when the player is within 60° of turnEye's forward
 * direction. While the gun is firing, it always returns false.
 */
using UnityEngine;

public class enemy_FollowerSight : _EnemySight {

    public enemy_FollowerShoot _gun;

    public override void initialize()
    {
        eAnim =GetComponentInParent<enemy_FollowerAnim>();
        _gun = GetComponent<enemy_FollowerShoot>();
    }

    public override bool CanSeePlayer(Transform turnEye)
    {
        Debug.DrawRay(turnEye.position, turnEye.forward * eyeRange, Color.red);
        var relPlayerPos = gameManager.instance.player.transform.position - turnEye.position;
        Debug.DrawRay(turnEye.position, relPlayerPos, Color.green);
        distance = relPlayerPos.magnitude;
        if (distance <= eyeRange && !_gun.fireFlag)
        {
            // Dividing the dot product by distance gives a cosine. For example, at distance 10
            // with 9.5 along the right axis, cos is 0.95.
            cos = Vector3.Dot(relPlayerPos, transform.parent.right) / distance;
            if (cos >= allowCos)
            {
                turnAble = true;
            }
            else
            {
                turnAble = false;
            }


            float cosToEye = Vector3.Dot(relPlayerPos, turnEye.forward) / distance;
            // A cosine above 0.5 means the player is less than 60° off turnEye's forward
            // direction.
            if (cosToEye > 0.5f)
            {
                return true;
            }

        }
        return false;
    }
}
