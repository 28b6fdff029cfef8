/*
 * Drives a pooled enemy bullet from firing to its return to the pool. Awake records the starting
 * light, tint alphas, drag and hardness so Reset can restore them. Trigger contacts decide by tag
 * whether the bullet hurts something, shows particles and starts fading, and most contacts also
 * queue visualDestroy 0.05 s later. FixedUpdate starts a lifetime timer, fades the body, trail and
 * light once delflag is set, and hands the object back to the pool when the body alpha is near
 * zero.
 */
using UnityEngine;

public class delBullet_eye : MonoBehaviour
{
    Light l;
    MeshRenderer body;
    public Rigidbody bulletBody;
    int originalHardness;
    float bulApl, originalBulApl;
    float parApl, originalParApl;
    float intensity, originalIntensity;
    public float ldt = 0.1f;
    public float adt = 0.3f;
    public float beginaDelSpeed = 5;
    /// <summary>
    /// Compared with other eye bullets on contact, where the lower hardness loses. Against player
    /// bullets, a hardness above 1 lets this bullet pass through.
    /// </summary>
    public int hardness = 1;
    float originalDrag;
    GameObject par;
    Renderer parBody;
    Color color;
    Color parColor;
    /// <summary>
    /// delflag starts the fade in FixedUpdate, and hited blocks a second hit on the player. When
    /// reflectFlag is true the bullet can strike enemies and ignores the player and player bullets.
    /// </summary>
    public bool delflag, hited, reflectFlag, flag;
    /// <summary>
    /// Seconds after spawning before toFade forces the fade, even without a hit.
    /// </summary>
    public float delayDel;
    float bulAplVelocity,parAplVelocity,lightVelocity;
    public bool loopFlag;
    hurt _hurtPlayer;
    public GameObject hurtPar,diePar;
    public string hurtParKey;

    private void Awake()
    {
        originalHardness = hardness;
        loopFlag = true;
        delflag = false;
        hited = false;
        flag = false;
        l = gameObject.GetComponent<Light>();
        intensity = l.intensity;
        originalIntensity = intensity;
        body = gameObject.GetComponent<MeshRenderer>();
        color = body.material.GetColor("_TintColor");
        bulApl = color.a;
        originalBulApl = bulApl;
        bulletBody = GetComponent<Rigidbody>();
        originalDrag = bulletBody.drag;
        foreach (Transform child in transform)
        {
            // The trail is found by the child name par, and its tint becomes the colour Reset
            // restores.
            if (child.name == "par")
            {
                par = child.gameObject;
                parBody = child.GetComponent<Renderer>();
                parColor = parBody.material.GetColor("_TintColor");
                parApl = parColor.a;
                originalParApl = parApl;
            }
        }
        reflectFlag = false;
        _hurtPlayer = GetComponent<hurt>();
    }
    public virtual void showHurtPar()
    {
        objectPools.instance.create("hurtPar_red", hurtPar, transform.position, transform.rotation);
    }
    public virtual void showDiePar()
    {
        objectPools.instance.create("diePar_red", diePar, transform.position, transform.rotation);
    }
    void dl()
    {
        bulletBody.drag = 5;
        delflag = true;
    }
    public void stayStill()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
    void touchFlood()
    {
        if (!delflag)
        {
            bulletBody.velocity = Vector3.zero;
            l.intensity = 0;
            delflag = true;
        }
    }
    public virtual void visualDestroy()
    {
        // Returns the object to the bullet_eye pool and then restores its start state, so the next
        // create gets a fresh bullet.
        objectPools.instance.delete("bullet_eye", gameObject);
        Reset();
    }
    private void OnTriggerEnter(Collider other)
    {

        // Unreflected bullets pass through enemies: this return also skips the delayed destroy at
        // the end.
        if (other.gameObject.tag == "enemy" && !reflectFlag) return;

        switch (other.gameObject.tag)
        {
            case "cube": //击中加力魔方
                break;
            case "enemy":
                if (other.name == "eye")
                {
                    if (reflectFlag)
                    {
                        enemy_hurt eyeHurt = other.gameObject.GetComponent<enemy_hurt>();
                        eyeHurt.hurt_enter(gameObject,1);
                        // If the eye reports close after hurt_enter, nothing is marked, yet the
                        // bullet still reaches the delayed destroy below.
                        if (!eyeHurt.close)
                        {
                            hited = true;
                            showDiePar();
                            eyeHurt.hurt_exit(gameObject,1);
                            delflag = true;
                        }
                    }

                }
                else if (other.name == "ChamferCyl001" || other.name == "weakness")
                {
                    if (reflectFlag)
                    {
                        hited = true;
                        _EnemyBodyHurt bodyHurt = other.gameObject.GetComponent<_EnemyBodyHurt>();
                        bodyHurt.hurt_enter(gameObject);
                        showHurtPar();
                        bodyHurt.hurt_exit(gameObject, 0.5f);
                        delflag = true;
                    }
                }
                break;
            case "floodAndWall": //射中墙壁，自残
                // Only a bullet that has not hit anything stops dead and goes dark on walls. A
                // bullet that already hit keeps its velocity and light.
                if (!hited) touchFlood();
                break;
            case "playerBody":
                if (!reflectFlag && !delflag && !hited) //如果另一个武器发射的子弹判断直接给人一下子，显然是不应该的。
                {
                    hited = true;
                    _hurtPlayer.hurtPlayer();
                    delflag = true;
                }

                break;
            case "eye_bullet":
                // Example: hardness 1 against hardness 2 loses, shows its own particles and is
                // marked hit. Equal or higher hardness, or an earlier hit, goes to the else
                // branch, which also fades this bullet. If the other bullet is the follower clone,
                // the method returns there before any destroy is queued.
                if (hardness < other.GetComponent<delBullet_eye>().hardness && !hited)
                {
                    GetComponent<bulletDestroy>().showPar();
                    delflag = true;
                    hited = true;
                }
                
                else
                {
                    
                    if (other.name == "bullet(follower)(Clone)") { return; }
                    GetComponent<bulletDestroy>().showPar();
                    
                    delflag = true;
                }
                break;
            case "player_bullet":
                if (!reflectFlag)
                {
                    if (hardness == 1)
                    {
                        GetComponent<bulletDestroy>().showPar();
                        delflag = true;
                    }
                    // Example: with hardness 2 against a player bullet, the other bullet shows its
                    // particles and this one returns early. It keeps flying and queues no destroy.
                    if (hardness > 1)
                    {
                        Debug.Log("破！");
                        other.GetComponent<bulletDestroy>().showPar();
                        return;
                    }
                    if (hardness<1)
                    {
                        GetComponent<bulletDestroy>().showPar();
                        delflag = true;
                    }

                }
                // A reflected bullet that reaches here is still queued for destruction, although
                // it has not started to fade.
                break;
            default:
                return;
        }
        // The check keeps a single pending call, so repeated contacts within 0.05 s cannot run
        // visualDestroy twice.
        if (!IsInvoking("visualDestroy"))
        {
            Invoke("visualDestroy", 0.05f);
        }
    }

    public virtual void Reset()
    {
        // Cancels both the lifetime timer and any pending visualDestroy, so a reused bullet starts
        // its timer afresh.
        CancelInvoke();
        hardness = originalHardness;
        
        loopFlag = true;
        delflag = false;
        hited = false;
        flag = false;
        reflectFlag = false;
        bulletBody.drag = originalDrag;
        body.material.SetColor("_TintColor", color);
        parBody.material.SetColor("_TintColor", parColor);
        parApl = originalParApl;
        bulApl = originalBulApl;
        l.intensity = originalIntensity;
        bulletBody.velocity = Vector3.zero;
    }

    public void toFade()
    {
        delflag = true;
    }
    void FixedUpdate()
    {
        // Thanks to the check, this is scheduled once per life, and after delayDel seconds toFade
        // sets delflag.
        if (!IsInvoking("toFade")) { Invoke("toFade", delayDel); }
        if (delflag)
        {
            bulletBody.drag = 5;

            // Smoothing starts from the material's current alpha rather than bulApl, with adt as
            // the rough time to reach zero.
            bulApl = Mathf.SmoothDamp(body.material.GetColor("_TintColor").a, 0f, ref bulAplVelocity, adt);
            parApl = Mathf.SmoothDamp(parApl, 0f, ref parAplVelocity, adt);

            body.material.SetColor("_TintColor", new Color(color.r, color.g, color.b, bulApl));
            parBody.material.SetColor("_TintColor", new Color(parColor.r, parColor.g, parColor.b, parApl));

            intensity = Mathf.SmoothDamp(l.intensity, 0f, ref lightVelocity, ldt);
            if (l) l.intensity = intensity;
        }
        // Runs whether or not the bullet is fading. bulApl only falls during the fade, so this
        // triggers once the body is nearly transparent.
        if (bulApl < 0.00001f)
        {
            visualDestroy();
        }
        
        // Turns the trail to face away from the direction of travel; a bullet at rest keeps it.
        if (bulletBody.velocity != Vector3.zero)
            par.transform.SetPositionAndRotation(par.transform.position, Quaternion.LookRotation(-bulletBody.velocity));
    }
}
