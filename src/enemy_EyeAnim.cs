/*
 * Drives the eye enemy's Animator from the mode value on enemy_EyeMove. Mode 1 closes the eye and
 * keeps a blink timer running, mode 2 opens it, and mode 3 opens it and holds blink off. Start
 * takes the Animator from the direct child named "model". hurt and hurtCancel set the "hurt" bool
 * around the base behaviour.
 */
using UnityEngine;

public class enemy_EyeAnim : _EnemyAnim {

    public override void Start()
    {
        move = GetComponent<enemy_EyeMove>();
        hurtFlag = false;
        foreach (Transform t in transform)
        {
            if (t.name == "model")
            {
                anim = t.GetComponent<Animator>();
            }
        }
    }
    public override void hurt()
    {
        base.hurt();
        anim.SetBool("hurt", true);
    }
    public override void hurtCancel()
    {
        anim.SetBool("hurt", false);
        base.hurtCancel();
    }

    private void Update()
    {
        if (move.mode == 1)
        {
            anim.SetBool("open", false);

            // Animator layer 1 is checked. The blink bool is cleared once the blink state has been
            // entered, so each trigger plays it once.
            if (anim.GetCurrentAnimatorStateInfo(1).IsName("blink"))
            {
                anim.SetBool("blink", false);
            }
            // Stops a new blink from being queued every frame, as the follower does.
            if (!IsInvoking("blink"))
            {
                Invoke("blink", blinkRepeatRate);
            }
        }
        else if (move.mode == 2)
        {
            anim.SetBool("open", true);
            // In mode 2 no new blink is queued. A blink that is already playing just has its bool
            // cleared.
            if (anim.GetCurrentAnimatorStateInfo(1).IsName("blink"))
            {
                anim.SetBool("blink", false);
            }
        }
        else if (move.mode == 3)
        {
            anim.SetBool("open", true);
            anim.SetBool("blink", false);
        }

    }







}
