/*
 * Drives the player's Animator from gameplay calls and from its own per-frame checks. Base layer 0
 * handles movement, jumps and double jumps. Layer 1 is the raised shooting hand, layer 2 the
 * shield, and layer 3 putting out, holding and replacing cloth; their weights are eased toward 1
 * by repeated calls and eased back to 0 by the checks or coroutines. Start takes the Animator,
 * controller, gun and hurt components from gameManager's player, so gameManager must already
 * exist; touch, playrigid, hand and touchE are not assigned in this class. Update keeps
 * player_amazingCloth in step with the cloth layer and sets the ground and fall parameters from
 * the grounded flag and vertical velocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class animations2 : MonoBehaviour
{
    public static animations2 instance;
    public Cubemove2 touch;
    public Rigidbody playrigid;
    public GameObject rayshoot;
    public magic hand;
    public Animator movement;
    public touchMagic touchE;
    public playerControler controler;
    public gun gun;
    public hurted_player hurted;

    private Animation hurtAnim;
    /// <summary>
    /// SmoothDamp times for easing the x parameter toward the walk or stop targets.
    /// </summary>
    public float xmovego = 0.5f;
    public float xmovestop = 0.5f;
    public float touchg;
    public float touchg2;
    public float xmoverun;
    public float shieldTime;

    private float x = 0;
    private float xVelocity = 0.0f;
    private float sVelocity = 0.0f;
    private float iVelocity = 0.0f;
    private float pVelocity = 0.0f;
    private float shootWeight = 0.0f;
    private float shieldWeight = 0.0f;
    private float clothWeight = 0.0f;
    /// <summary>
    /// Counts stopturn2 calls. Update resets it to 0 whenever touch.flag_doublejump is not 1 and
    /// compares it with touch.Num_dj.
    /// </summary>
    public int k = 0;
    public float stopPutofftime;
    public float shootSpeed;
    public float back;
    public bool shooted = false;
    public float handDownPutoff;

    /// <summary>
    /// fire shoots only while noShoot and _noShoot are both false; cdShoot clears _noShoot.
    /// </summary>
    public bool noShoot = false;
    public bool _noShoot = false;
    /// <summary>
    /// How long shooted stays true after a shot, which keeps layer 1 raised through checkHand.
    /// </summary>
    public float magicLastTime;
    public float cd;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        shooted = false;
        noShoot = false;
        _noShoot = false;
        rayshoot = gameManager.instance.player;
        movement = gameManager.instance.player.transform.GetComponentInChildren<Animator>();
        controler = gameManager.instance.player.GetComponent<playerControler>();
        gun = gameManager.instance.player.GetComponentInChildren<gun>();
        hurted = gameManager.instance.player.GetComponentInChildren<hurted_player>();
    }


    public void stopturn()
    {
        movement.SetBool("doublejump", false);
    }

    /// <summary>
    /// Same as stopturn, and also counts toward the k limit checked in Update.
    /// </summary>
    public void stopturn2()
    {
        k++;
        movement.SetBool("doublejump", false);
    }

    /// <summary>
    /// Cancelling first restarts the timer, so repeated shots extend the raised-hand time instead
    /// of ending it at the first shot's deadline.
    /// </summary>
    public void shoot()
    {
        shooted = true;
        CancelInvoke("stopShoot");
        Invoke("stopShoot", magicLastTime);
    }

    public void stopShoot()
    {
        shooted = false;
        CancelInvoke("stopShoot");
    }

    /// <summary>
    /// Runs every Update. The hand stays lowered while touchE.touch is set, even when shooted is
    /// true.
    /// </summary>
    private void checkHand()
    {
        if (shooted && !touchE.touch)
            raiseHand();
        else
            putDownHand();
    }

    public void putDownHand()
    {
        // A fixed-fraction Lerp on each call gives an exponential ease: with shootSpeed 0.2 from
        // weight 1, the weight goes 0.8, 0.64, 0.512 and only approaches 0.
        shootWeight = Mathf.Lerp(shootWeight, 0f, shootSpeed);
        movement.SetLayerWeight(1, shootWeight);
    }

    public void raiseHand()
    {
        shootWeight = Mathf.Lerp(shootWeight, 1f, shootSpeed);
        movement.SetLayerWeight(1, shootWeight);
    }

    public void cdShoot()
    {
        _noShoot = false;
        CancelInvoke("cdShoot");
    }


    /// <summary>
    /// The IsInvoking guard stops repeated calls from pushing stopBack later, so back clears 0.1 s
    /// after the first call.
    /// </summary>
    public void delaySB()
    {
        if (!IsInvoking("stopBack"))
        {
            Invoke("stopBack", 0.1f);
        }
    }

    public void stopBack()
    {
        movement.SetBool("back", false);
    }

    public void doublejump()
    {
        movement.SetBool("doublejump", true);
    }

    /// <summary>
    /// Returns early while touching something, unless the base layer is in doublejump. Otherwise,
    /// when not blocked, it restarts the raised-hand timer. If hand.flag is false, it sets hand.i
    /// to 1 and starts the shoot animation. If hand.flag is true and magicOn is set, it fires the
    /// gun, plays back and schedules cdShoot after cd seconds unless one is already pending.
    /// </summary>
    public void fire()
    {
        Debug.Log(movement.GetCurrentAnimatorStateInfo(0));
        if (touchE.touch && !movement.GetCurrentAnimatorStateInfo(0).IsName("doublejump"))
        {
                return;
        }
        if (!noShoot && !_noShoot)
        {
            CancelInvoke("stopShoot");
            CancelInvoke("shoot");
            shoot();
            if (!hand.flag)
            {
                hand.i = 1;
                movement.SetBool("shoot", true);
            }
            else
            {
                if (hand.magicOn)
                {
                    gun.shoot();
                    movement.SetBool("back", true);
                    if (!IsInvoking("cdShoot"))
                    {
                        Invoke("cdShoot", cd);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Meant to be called repeatedly while shielding. Each call stops the fade-out coroutine, moves
    /// layer 2 30% closer to 1 and clears shooted so the hand lowers. Nothing happens during
    /// doublejump(up).
    /// </summary>
    public void protect()
    {
        if (!movement.GetCurrentAnimatorStateInfo(0).IsName("doublejump(up)"))
        {
            StopCoroutine("shieldLayer");
            shieldWeight = Mathf.Lerp(shieldWeight, 1f, 0.3f);
            movement.SetLayerWeight(2, shieldWeight);
            shooted = false;
        }
    }

    /// <summary>
    /// Restarting shieldLayer begins the fade from the current weight; it is skipped during
    /// doublejump(up), like protect.
    /// </summary>
    public void noProtect()
    {
        if (!movement.GetCurrentAnimatorStateInfo(0).IsName("doublejump(up)"))
        {
            StopCoroutine("shieldLayer");
            StartCoroutine("shieldLayer");
        }
    }

    /// <summary>
    /// Cancels any cloth action and starts fading the cloth layer before playing hurt.
    /// </summary>
    public void hurt()
    {
        player_amazingCloth.instance.puttingFlag = false;
        player_amazingCloth.instance.clothFlag = false;
        _clothLayer();
        movement.SetBool("hurt", true);
    }

    public void noHurt()
    {
        movement.SetBool("hurt", false);
    }

    /// <summary>
    /// jump is an integer parameter: Update sets 1 on the ground and in jump(down2), and 2 while
    /// rising.
    /// </summary>
    public void jump()
    {
        if (touch.isGround)
        {
            movement.SetInteger("jump", 2);
            movement.SetBool("fall", false);
        }
    }

    /// <summary>
    /// The x parameter targets 1 for run, 0.5 for walk, 0 for still and −0.5 for standShoot. All
    /// four share xVelocity, so switching targets carries on smoothly from the current speed.
    /// </summary>
    public void run()
    {
        if (!hurted.hurtFlag)
        {
            if (touch.isGround)
            {
                x = Mathf.SmoothDamp(x, 1f, ref xVelocity, xmoverun);
                movement.SetFloat("x", x);
            }
        }
    }

    public void walk()
    {
        if (!hurted.hurtFlag)
        {
            if (touch.isGround)
            {
                x = Mathf.SmoothDamp(x, 0.5f, ref xVelocity, xmovego);
                movement.SetFloat("x", x);
            }
        }
    }

    /// <summary>
    /// Skipped while shootWeight is 0.8 or more, so standShoot can hold x at −0.5 without being
    /// pulled back to 0.
    /// </summary>
    public void still()
    {
        if (touch.isGround)
        {
            if (shootWeight < 0.8f)
            {
                x = Mathf.SmoothDamp(x, 0f, ref xVelocity, xmovego);
                movement.SetFloat("x", x);
            }
        }
    }

    public void standShoot()
    {
        if (shootWeight > 0.8f)
        {
            if (controler.moveValue < 0.01f)
            {
                x = Mathf.SmoothDamp(x, -0.5f, ref xVelocity, xmovego);
                movement.SetFloat("x", x);
            }
        }
    }


    /// <summary>
    /// Picks the side from the body's yaw: about 180 gives 1 and about 0 gives 0; other angles keep
    /// the previous value. Each call eases layer 3 10% toward 1. The cloth appears once the put-out
    /// clip is half done and is hidden before that.
    /// </summary>
    public void putOutCloth()
    {
        shooted = false;
        if (Mathf.Abs(gameObject.transform.rotation.eulerAngles.y - 180) <= 1)
        {
            movement.SetInteger("putWhichSide", 1);
        }

        else if (Mathf.Abs(gameObject.transform.rotation.eulerAngles.y) <= 1)
        {
            movement.SetInteger("putWhichSide", 0);
        }

        StopCoroutine("clothLayer");
        clothWeight = Mathf.Lerp(clothWeight, 1f, 0.1f);
        movement.SetLayerWeight(3, clothWeight);
        movement.SetBool("putOut", true);
        var  info = movement.GetCurrentAnimatorStateInfo(3);
        if (info.IsName("putOut(left)") || info.IsName("putOut(right)"))
        {
            if (info.normalizedTime >= 0.5f)
            {
                player_amazingCloth.instance.puttingFlag = true;
                player_amazingCloth.instance.ShowUp();
            }
            else
            {
                player_amazingCloth.instance.Disappear();
            }
        }
    }

    /// <summary>
    /// Ends put-out. If not yet holding, it clears puttingFlag and fades the layer only when the
    /// put-out clip is at least 60% through. While holding, the layer is left as it is.
    /// </summary>
    public void replaceCloth()
    {
        var info = movement.GetCurrentAnimatorStateInfo(3);
        if (!info.IsName("holdCloth(left)") && !info.IsName("holdCloth(right)"))
        {
            player_amazingCloth.instance.puttingFlag = false;
            if (info.IsName("putOut(left)") || info.IsName("putOut(right)"))
            {
                if (info.normalizedTime >= 0.6f)
                {
                    _clothLayer();
                }
            }
        }

        movement.SetBool("putOut", false);
    }

    public void _clothLayer()
    {
        StopCoroutine("clothLayer");
        StartCoroutine("clothLayer");
    }

    /// <summary>
    /// Removes 10% of the weight each frame until the layer weight is 0.05 or less, then snaps it
    /// to 0. From 1 this takes 29 frames (0.9^29 ≈ 0.047), and the cloth is hidden from the 9th
    /// frame (0.9^9 ≈ 0.39).
    /// </summary>
    public IEnumerator clothLayer()
    {
        while (movement.GetLayerWeight(3) > 0.05f)
        {
            clothWeight = Mathf.Lerp(clothWeight, 0f, 0.1f);
            movement.SetLayerWeight(3, clothWeight);
            if (clothWeight < 0.4f)
            {
                player_amazingCloth.instance.Disappear();
            }

            yield return new WaitForEndOfFrame();
        }

        movement.SetLayerWeight(3, 0f);
    }

    /// <summary>
    /// Same ease as clothLayer but stops below 0.1, which takes about 22 frames from 1 (0.9^22 ≈
    /// 0.098).
    /// </summary>
    public IEnumerator shieldLayer()
    {
        while (movement.GetLayerWeight(2) >= 0.1f)
        {
            shieldWeight = Mathf.Lerp(shieldWeight, 0f, 0.1f);
            movement.SetLayerWeight(2, shieldWeight);
            yield return new WaitForEndOfFrame();
        }

        movement.SetLayerWeight(2, 0f);
    }

    /// <summary>
    /// True while the cloth layer weight is above 0.1.
    /// </summary>
    public bool isToolAnim()
    {
        if (movement.GetLayerWeight(3) <= 0.1f)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns 1 while holding cloth, since holding means put-out has finished.
    /// </summary>
    public float getPutOutTime()
    {
        var info = movement.GetCurrentAnimatorStateInfo(3);
        if (info.IsName("holdCloth(left)") || info.IsName("holdCloth(right)"))
        {
            return 1;
        }

        return info.normalizedTime;
    }

    void Update()
    {
        checkHand();
        var info = movement.GetCurrentAnimatorStateInfo(3);
        var info2 = movement.GetCurrentAnimatorStateInfo(0);
        // During replace, the cloth is hidden from halfway; at 95% puttingFlag is cleared and the
        // layer starts fading.
        if (info.IsName("replace(left)") || info.IsName("replace(right)"))
        {
            if (info.normalizedTime >= 0.5f)
            {
                player_amazingCloth.instance.Disappear();
                if (movement.GetCurrentAnimatorStateInfo(3).normalizedTime >= 0.95f)
                {
                    player_amazingCloth.instance.puttingFlag = false;
                    _clothLayer();
                }
            }
        }

        if (info.IsName("stand(holdCloth)") && info.normalizedTime < 0.5f)
        {
            player_amazingCloth.instance.seen = false;
        }

        // clothFlag is rewritten every frame, so it is true only while a holdCloth state is
        // current.
        if (info.IsName("holdCloth(left)") || info.IsName("holdCloth(right)"))
        {
            player_amazingCloth.instance.ShowUp();
            player_amazingCloth.instance.clothFlag = true;
        }
        else
        {
            player_amazingCloth.instance.clothFlag = false;
        }

        if (info2.IsName("jump(down2)"))
        {
            movement.SetInteger("jump", 1);
        }

        // While flag_doublejump is 1, this clears doublejump in the touch and doublejump states
        // and re-enables shooting when not shooting. Once k exceeds Num_dj, it schedules one
        // stopturn after stopPutofftime.
        if (touch.flag_doublejump == 1)
        {
            if (info2.IsName("touch"))
            {
                stopturn();
            }

            if (info2.IsName("doublejump"))
            {
                stopturn();
            }

            if (info2.IsName("doublejump(up)"))
            {
                shooted = false;
            }

            if (!shooted && !info2.IsName("doublejump(up)"))
            {
                cdShoot();
            }

            if (k > touch.Num_dj)
            {
                if (!IsInvoking("stopturn"))
                    Invoke("stopturn", stopPutofftime);
            }
        }
        else
        {
            k = 0;
        }


        if (touch.isGround)
        {
            movement.SetBool("down",true);
        }
        else
        {
            movement.SetBool("down", false);
        }

        // Being grounded wins. In the air, a vertical velocity of 0.1 or less counts as falling,
        // so the last branch runs only above 0.1.
        if (touch.isGround)
        {
            movement.SetBool("doublejump", false);
            movement.SetBool("fall", false);
            movement.SetBool("touch", true);
            movement.SetInteger("jump", 1);
        }
        else if (playrigid.velocity.y <= 0.1f)
        {
            movement.SetBool("flytoDown", true);
            movement.SetBool("fall", true);
        }
        else if(playrigid.velocity.y>0)
        {
            movement.SetBool("flytoDown",false);
            movement.SetInteger("jump", 2);
        }
    }
}
