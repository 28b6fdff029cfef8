/*
 * Uses the second material and the follower sight and mode, and takes its quiet colors from the
 * material and light at Awake.
 */
using UnityEngine;

public class lightColor_Follower : lightColor
{

    public override void Awake()
    {
        eyeColor2 = GetComponent<Renderer>().materials[1];
        eye = GetComponent<enemy_FollowerSight>();
        mode = GetComponentInParent<enemy_FollowerMode>();
        c_quietEye = eyeColor2.color;
        c_quietLight = GetComponent<Light>().color;
    }
}
