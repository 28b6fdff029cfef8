/*
 * Chooses the follower enemy's mode and builds up its aim. changeMode checks its cases in priority
 * order and ends by copying standByMode into mode: hurt, then seen, hit, touched or firing, then
 * attention while the player is seen, then heard, then mode 2. hostileState raises aim toward 10
 * while the player is watched and not fired at, fires once aim reaches 10, and turns turnEye. aim
 * and _gun are read by enemy_followerAim.
 */
using UnityEngine;

public class enemy_FollowerMode : _EnemyMode {
    public float aim;
    public enemy_FollowerShoot _gun;
    public float aimSpeed = 0.01f;

    public override void initialize()
    {
        animEye = transform.Find("model/Bone001/Sphere001");
        enemyBody = transform.Find("model/Bone001/ChamferCyl001").GetComponent<_EnemyBodyHurt>();
        eye = GetComponentInChildren<enemy_FollowerSight>();

        gun = GetComponentInChildren<enemy_FollowerShoot>();
        // The cast assumes the gun found on a child is an enemy_FollowerShoot, because _gun's fire
        // and follow flags drive the rest of this class.
        _gun = (enemy_FollowerShoot)gun;

        hearing = GetComponentInChildren<_EnemyHearing>();
        anim = GetComponent<enemy_FollowerAnim>();

        aim = 0;
    }

    public override void changeMode()
    {
        if (anim.hurtFlag)
        {
            CancelInvoke("quiet");
            CancelInvoke("hostile");
            
            eye.attentionFlag = false;


            shock();
        }
        else if (eye.watch(turnEye.transform) || enemyBody.beHited || enemyBody.beTouch || _gun.fireFlag)
        {
            // shock is cancelled and then always rescheduled, so it runs ClamDownTime seconds
            // after the last call on which this case held.
            CancelInvoke("shock");
            CancelInvoke("quiet");
            if (!IsInvoking("shock"))
            {
                Invoke("shock", ClamDownTime);
            }
            
            hostile();
        }
       
        
        else if (eye.attentionFlag && useTool.instance.beSeen()
            && mode != 3)
        {


            CancelInvoke("shock");
            CancelInvoke("quiet");
            // seePlayer is scheduled only if no call is pending, so it runs about 3 seconds after
            // this case first held.
            if (!IsInvoking("seePlayer"))
            {
                Invoke("seePlayer", 3f);
            }
            
            shock();
        }
        else if (hearing.heared && mode != 3)
        { 
           CancelInvoke("shock");
           CancelInvoke("quiet");   
           shock();           
        }
        else if (mode == 2 && !anim.hurtFlag)
        {
            CancelInvoke("shock");
            // quiet keeps its first schedule, so it runs beQuietPutoff seconds after mode 2 first
            // reached this case.
            if (!IsInvoking("quiet"))
				{
                    Invoke("quiet", beQuietPutoff);
				}
        }
      


        mode = standByMode;
    }

    public override void hostileState()
    {
        
        shockToTurn = false;
        enemyBody.beHited = false;
        hearing.forget();
        eye.eyeRange = longRange;

        // Turnaround starts when the player is in range but outside the view cone and the gun is
        // neither firing nor following.
        if (!eye.CanSeePlayer(turnEye.transform) && eye.distance <= eye.eyeRange && !_gun.followFlag && !_gun.fireFlag)
        {
            StartCoroutine("Turnaround");
        }

       if(eye.watch(turnEye.transform) && !turning && !anim.hurtFlag && ! _gun.fireFlag)
       {
           // The lerp factor times the gap (10 - aim) is aimSpeed*10, so aim rises by a fixed 0.1
           // per call. At aim 9.95 the factor is 2, which Lerp clamps to 1, giving exactly 10.
           aim = Mathf.Lerp(aim, 10, aimSpeed * 10 / (10 - aim));
       }
       else
       {
           // aim falls by 0.1 per call in the same way. At aim 0, the division gives positive
           // infinity, which Lerp clamps, so aim stays 0.
           aim = Mathf.Lerp(aim, 0, aimSpeed * 10 /  aim);
       }
       // The exact match with 10 works because the clamped Lerp lands on 10. Resetting aim to 0
       // means the next volley has to build up again.
       if (aim == 10 && !_gun.fireFlag && !_gun.followFlag)
       {
           _gun.Fire();
           aim = 0;
       }
       

       
       if (_gun.fireFlag || _gun.followFlag)
       {
           // While firing or following, turnEye copies the animated eye's rotation.
           turnEye.transform.rotation = animEye.rotation;
       }
       else
       {
           if (eye.watch(turnEye.transform) && !turning)
           {

               if (eye.turnAble)
               {
                   Quaternion toRotation = Quaternion.LookRotation(gameManager.instance.player.transform.position - transform.position);
                   // Each call turns turnEye a fraction eyeTurnSpeed*2 of the way toward the
                   // player, but only while sight has set turnAble.
                   turnEye.transform.rotation = Quaternion.Lerp(turnEye.transform.rotation, toRotation, eyeTurnSpeed * 2);
               }
           }
           else
           {
               Quaternion toRotation = stableEye.transform.rotation;
               turnEye.transform.rotation = Quaternion.Lerp(turnEye.transform.rotation, toRotation, eyeTurnSpeed * 2);
           }
       }

    }
}
