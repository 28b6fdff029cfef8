/*
 * Maps the follower enemy's mode, hurt state and gun flags onto Animator bools every physics step.
 * Mode 1 closes the eye and runs a blink timer. Mode 2 opens the eye unless hurt. Mode 3 runs a
 * setup once each time flag is true, then chooses halfClose or lookUp from the sight angle and the
 * gun's fire and follow flags. flag is set back to true in mode 1, after hurtCancel, and by the
 * gun's noFollow, so the mode-3 setup runs again.
 */
using UnityEngine;

public class enemy_FollowerAnim : _EnemyAnim {

    private enemy_FollowerSight sight;
    private enemy_FollowerShoot gun;

    public bool flag;
	public override void Start () {
        anim = GetComponentInChildren<Animator>();
        move = GetComponent<enemy_FollowerMode>();
        gun = GetComponentInChildren<enemy_FollowerShoot>();
        sight = GetComponentInChildren<enemy_FollowerSight>();
        hurtFlag = false;

        flag = true;

	}

    public void closeEye()
    {
        anim.SetBool("open", false);
        anim.SetBool("close", true);
    }
    public void opneEye()
    {
        anim.SetBool("open", true);
    }

    public override void hurt()
    {
        base.hurt();
        closeEye();
    }
    public override void hurtCancel()
    {
        base.hurtCancel();
        // Reset clears five bools but not lookUp, so lookUp keeps its last value after a hurt.
        Reset();
        flag = true;
    }
    public void Reset()
    {
        anim.SetBool("open", false);
        anim.SetBool("close", false);
        anim.SetBool("lookDown", false);
        anim.SetBool("halfClose", false);
        anim.SetBool("blink", false);
    }

    private void FixedUpdate()
    {
        if (move.mode == 1)
        {
            
            anim.SetBool("open", false);
            anim.SetBool("halfClose", false);

            // Layer 0 is checked here, while the eye enemy checks layer 1.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("blink"))
            {
                anim.SetBool("blink", false);
            }
            if (!IsInvoking("blink"))
            {
                Invoke("blink", blinkRepeatRate);
            }
             flag = true;

        }
        else if (move.mode == 2)
        {
            if (!hurtFlag)
            {
                anim.SetBool("open", true);
            }
            
        }
        else if (move.mode == 3)
        {
            
            // flag limits this block to one run per entry into mode 3.
            if (flag)
            {
                flag = false;
                anim.SetBool("open", true);
                anim.SetBool("blink", false);
                anim.SetBool("halfClose", true);
                anim.SetBool("lookDown", true);    
                
            }
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("open"))
            {
                // "open" is cleared once the open state is more than 90% through, for example at a
                // normalizedTime of 0.92.
                if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime>0.9f)
                    anim.SetBool("open", false);
            }
            if (!hurtFlag)
            {
                if (!gun.fireFlag)
                {
                    // sight.cos is the cosine between the player direction and the parent's right
                    // axis. Below 0.95, which is more than about 18° off, the eye stops
                    // half-closing.
                    if (sight.cos < 0.95f)
                    {
                        anim.SetBool("halfClose", false);
                    }
                    else
                    {
                        anim.SetBool("halfClose", true);
                    }
                }
                else
                {
                    // While firing and not yet following, the eye looks up. Once the bullets
                    // follow, lookUp is cleared.
                    if (!gun.followFlag)
                    {

                        anim.SetBool("halfClose", false);
                        anim.SetBool("lookUp", true);
                    }
                    else
                    {
                        anim.SetBool("lookUp", false);
                    }
                }
            }
            else
            {
                // While hurt in mode 3, only "open" is cleared. halfClose and lookUp keep their
                // values.
                anim.SetBool("open", false);
            }
            
        }

        
    }

    public void notLookDown()
    {
        anim.SetBool("lookDown", false);
    }


}
