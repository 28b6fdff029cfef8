/*
 * Reacts when an eye_bullet enters the player's trigger. The collider is stored and handled in the
 * next Update. A hit while the shield is inactive sets the knockback value, plays the sound and
 * animation, raises the hit counter and marks the bullet for deletion. While hurtFlag is set or
 * the animator is in its hurt state, Update calls noHurt and schedules ableToShoot hurtTime
 * seconds later.
 */
using UnityEngine;

public class hurted_player :MonoBehaviour
{
    animations2 anim;
    playerControler controler;
    public GameObject hurtPar;
    public GameObject pShield;
    public float hurtTime; //受伤后无法操作的时间
    public float proBack; //受伤后人物击退的横向距离
    public float Back; //受伤后人物被击退的力度
    public bool hurtFlag;
    Rigidbody p_rigidbody;
    public AudioSource SE;
    public showUI behit;
    // Use this for initialization
    void Start()
    {
        hurtFlag = false;
        anim = gameManager.instance.player.GetComponentInChildren<animations2>();
        controler = gameManager.instance.player.GetComponent<playerControler>();
        SE = GameObject.Find("playerHurtSE").GetComponent<AudioSource>();
        p_rigidbody = gameManager.instance.player.GetComponent<Rigidbody>();
        behit = GameObject.Find("Be hited").GetComponent<showUI>();
    }

    void ableToShoot()
    {
        hurtFlag = false;
        anim.noShoot = false;
        // Update schedules this every frame while hurt, so cancelling here drops the extra pending
        // calls.
        CancelInvoke("ableToShoot");
    }

    // Update is called once per frame
    void Update()
    {
        if (anim.movement.GetCurrentAnimatorStateInfo(0).IsName("hurt")||hurtFlag)
        {
            anim.noHurt();
            Invoke("ableToShoot", hurtTime);
        }
        if (hit)
        {
            hurt();
            hit = false;
        }
    }

    Collider _target;
    bool hit;

    public void hurt()
    {

        Rigidbody r = _target.GetComponent<Rigidbody>();
        Vector3 v = r.velocity; //其他物体的速度;
        if (!pShield.activeSelf)
        {
            // Knockback is the player's Z velocity plus the bullet's; for example, 2 and -5 give
            // -3.
            controler.moveValue = p_rigidbody.velocity.z + v.z;
            hurtFlag = true;


            SE.Play();
            anim.hurt();
            if (behit)
            {
                behit.num++;
            }
            _target.GetComponent<delBullet_eye>().delflag = true;
        }
    }

    private void OnTriggerEnter(Collider target)
    {
        if (target.gameObject.tag == "eye_bullet")
        {
            _target = target;
            hit = true;
        }
    }
}
