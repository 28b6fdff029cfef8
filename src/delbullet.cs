/*
 * Runs a pooled player bullet. Contacts by tag damage cubes and enemies, spawn hit particles and
 * mark the bullet hit, then queue its return to the bullet_player pool 0.05 s later. Until it hits
 * something, Update fades its light, body and trail once its speed drops to beginaDelSpeed or
 * below, and returns it to the pool when it is nearly invisible. visualDestroy calls Reset right
 * after handing the object to the pool.
 */
using UnityEngine;

public class delbullet : MonoBehaviour
{
    Light l;
    MeshRenderer body;
    public float adt = 0.01f;
    float bulApl, parApl;
    float originalParApl, originalBulApl;
    Color color;
    public bool hited;

    public float beginaDelSpeed = 5;
    public float wallPower;
    float lightVelocity;
    float originalIntensity;
    Color originalColor;
    Color originalParColor;

    Renderer parBody;
    public GameObject hurtPar, diePar;
    private void Awake()
    {
        // Fade alphas start at 1 whatever the material's own alpha is. The body's full colour is
        // restored from originalColor instead.
        parApl = 1;
        bulApl = 1;
        originalBulApl = bulApl;
        originalParApl = parApl;
        hited = false;
        l = gameObject.GetComponent<Light>();
        body = gameObject.GetComponent<MeshRenderer>();
        color = body.material.GetColor("_TintColor");
        originalIntensity = l.intensity;
        originalColor = color;
        foreach (Transform child in gameObject.transform)
        {
            if (child.name == "par")
            {
                parBody = child.GetComponent<Renderer>();
                originalParColor = parBody.material.GetColor("_TintColor");
            }
        }
    }

    public void Reset()
    {
        hited = false;
        l.intensity = originalIntensity;
        body.material.SetColor("_TintColor", originalColor);
        parBody.material.SetColor("_TintColor", originalParColor);
        bulApl = originalBulApl;
        parApl = originalParApl;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (hited) return; //子弹已经碰撞过了
        switch (other.gameObject.tag)
        {
            case "player_bullet": //子弹触碰到自己的子弹，无视
                return;
            case "cube": //击中加力魔方
                // Each hit lowers the cube's mass by one and lifts it. No hited flag is set here,
                // so the bullet can still hit another cube before its delayed destroy runs.
                other.GetComponent<enermy>().hurt();
                break;
            case "enemy":
                // The eye only counts as hit when close is false after hurt_enter. Otherwise hited
                // stays false.
                if (other.name == "eye")
                {
                    enemy_hurt eyeHurt = other.gameObject.GetComponent<enemy_hurt>();
                    eyeHurt.hurt_enter(gameObject, 1);
                    if (!eyeHurt.close)
                    {
                        hited = true;
                        showDiePar();
                        eyeHurt.hurt_exit(gameObject, 1);
                    }
                }
                else if (other.name == "ChamferCyl001"|| other.name == "weakness")
                {
                    hited = true;
                    if (other.name == "weakness")
                    {
                        showDiePar();
                    }
                    else
                    {
                        showHurtPar();
                    }
                    _EnemyBodyHurt bodyHurt;
                    // enemyEye_bodyReflsh is used when present. It can be stored as
                    // _EnemyBodyHurt, so it derives from that type.
                    if(other.gameObject.GetComponent<enemyEye_bodyReflsh>())
                        bodyHurt = other.gameObject.GetComponent<enemyEye_bodyReflsh>();
                    else { bodyHurt = other.gameObject.GetComponent<_EnemyBodyHurt>(); }
                    bodyHurt.hurt_enter(gameObject);
                    bodyHurt.hurt_exit(gameObject, 0.5f);
                }
                    break;
            case "floodAndWall": //射中墙壁，自残
                hited = true;
                touchFlood();
                break;
            // Hitting an enemy bullet only marks this bullet hit. What happens to the enemy bullet
            // is decided by its own handler.
            case "eye_bullet":
                hited = true;
                break;
        }


        // Tags with no case also fall through to here. The check keeps only one pending destroy
        // call.
        if (!IsInvoking("visualDestroy"))
        {
            Invoke("visualDestroy", 0.05f);
        }
    }

    /// <summary>
    /// Stops the bullet and darkens it. The trail's alpha drops to a tiny value that is not zero.
    /// The loop only tests that a par child exists; the renderer changed is parBody from Awake.
    /// </summary>
    void touchFlood()
    {
        Rigidbody bulletBody = GetComponent<Rigidbody>();
        bulletBody.velocity = Vector3.zero;
        l.intensity = 0;
        foreach (Transform child in gameObject.transform)
        {
            if (child.name == "par")
            {
                parBody.material.SetColor("_TintColor", new Color(originalParColor.r, originalParColor.g, originalParColor.b,0.0001f));
            }
        }
    }
    public void visualDestroy()
    {
        objectPools.instance.delete("bullet_player", gameObject);
        Reset();
    }

    public void showHurtPar()
    {
        objectPools.instance.create("hurtPar_blue", hurtPar, transform.position, transform.rotation);
    }
    public void showDiePar()
    {
        objectPools.instance.create("diePar_blue", diePar, transform.position, transform.rotation);
    }

    void Update()
    {
        Rigidbody bulletBody = gameObject.GetComponent<Rigidbody>();
        // The colour is read again each frame, so the fade keeps whatever tint the material has
        // and only replaces its alpha.
        color = body.material.GetColor("_TintColor");

        if (!hited)
        {
            // Fading starts only once speed is at or below beginaDelSpeed (5 by default). A bullet
            // that has hit never fades here and relies on its queued visualDestroy.
            if (bulletBody.velocity.magnitude <= beginaDelSpeed)
            {
                l.intensity = Mathf.SmoothDamp(l.intensity, 0f, ref lightVelocity, 0.1f);
                // Lerp with adt removes that fraction of the remaining alpha each frame. With adt
                // 0.01 and alpha 1, the first frame leaves 0.99 and the next 0.9801.
                bulApl = Mathf.Lerp(bulApl, 0f, adt);
                body.material.SetColor("_TintColor", new Color(color.r, color.g, color.b, bulApl));

                parApl = Mathf.Lerp(parApl, 0f, adt);
                parBody.material.SetColor("_TintColor", new Color(originalParColor.r, originalParColor.g, originalParColor.b, parApl));

                // color was read before this frame's SetColor, so destruction comes one frame
                // after alpha passes the limit. The tighter 1e-7 bound decides, and the light must
                // also be under 0.1.
                if (color.a < 0.00001f && l.intensity < 0.1f && color.a < 0.0000001f)
                {
                    visualDestroy();
                }
            }

        }

    }
}
