/*
 * Keeps an enemy's hurt state. hurt() raises hurtFlag, dims the child lightColor and queues
 * hurtCancel after hurtCancelPutoff seconds, so each new hit restarts that timer. _EnemyMode and
 * _EnemySight read hurtFlag.
 */
using UnityEngine;

public class _EnemyAnim : MonoBehaviour
{
    public float blinkRepeatRate;
    public float hurtCancelPutoff;
    public bool hurtFlag;

    protected Animator anim;

    public _EnemyMode move;

    public virtual void Start()
    {
        hurtFlag = false;
        anim = GetComponentInChildren<Animator>();
    }

    public void blink()
    {
        anim.SetBool("blink" , true);
        CancelInvoke("blink");
    }

    public virtual void hurt()
    {
        CancelInvoke("hurtCancel");
        hurtFlag = true;

        GetComponentInChildren<lightColor>().shutDownLight();

        Invoke("hurtCancel", hurtCancelPutoff);
    }

    public virtual void hurtCancel()
    {
        hurtFlag = false;
    }


}
