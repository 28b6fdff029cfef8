/*
 * Keeps an enemy's life and handles hits from bullets tagged player_bullet or eye_bullet in two
 * steps. hurt_enter shakes the camera and, if the hit will not kill, plays the hurt animation and
 * sound. hurt_exit subtracts the damage and calls die. The close flag gates both steps: hurt_exit
 * sets it after one pass, and hurt_enter clears it only while the parent _EnemyAnim has no
 * hurtFlag, so life drops at most once per hurt cycle.
 */
using UnityEngine;

public class enemy_hurt : MonoBehaviour
{
    public float life;

    public GameObject diePar;
    public GameObject enemy;

    public AudioSource hurtSe;
    public AudioSource dieSe;
    public _EnemyAnim anim;

    public bool hitEye;
    public bool close;
    GameObject tagObject;

    public virtual void initialize()
    {
    }
   
    void Start()
    {
        initialize();

        hurtSe = GameObject.Find("bodyHurtSE").GetComponent<AudioSource>();
        dieSe = GameObject.Find("enermyDieSE").GetComponent<AudioSource>();
        anim = GetComponentInParent<_EnemyAnim>();
        close = false;
    }


    public virtual void hurt_enter(GameObject g,float damage=1f)
    {
        if (!anim.hurtFlag)
        {
            close = false;
            Debug.Log(1);
        }
        if (!close)
        {
            ShakeCamera.instance.shake();
            switch (g.tag)
            {
                case "player_bullet":
                    // A hit that would leave life at zero or below skips the hurt reaction. With
                    // life 1 and damage 1, 1 - 1 > 0 fails, and hurt_exit then kills the enemy.
                    if (life - damage > 0)
                    {
                        
                        anim.hurt();
                        hurtSe.Play();
                        tagObject = g;
                    }
                    break;
                case "eye_bullet":
                    if (life - damage > 0)
                    {

                        anim.hurt();
                        hurtSe.Play();
                        tagObject = g;
                   
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public virtual  void hurt_exit(GameObject g,float damage=1f)
    {
        if (!close)
        {
            switch (g.tag)
            {
                case "player_bullet":
                    // Life is only taken when the bullet's own hited flag is set. A bullet that
                    // never registers leaves life unchanged but still closes the cycle below.
                    if (g.GetComponent<delbullet>().hited)
                    {
                        tagObject = g;
                        life -= damage;
                        die(tagObject);
                    }
                    break;
                case "eye_bullet":
                    if (g.GetComponent<delBullet_eye>().hited)
                    {
                        tagObject = g;
                        life -= damage;
                        die(tagObject);
                    }
                    break;
                default:
                    break;
            }
            close = true;
        }
    }

    public virtual void die(GameObject bullet)
    {
        // Life at or below 0.001 counts as dead, so a small float remainder such as 0.0005 still
        // destroys the enemy object.
        if (life <= 0.001f)
        {
            switch (bullet.tag)
            {
                case "eye_bullet":
                    bullet.GetComponent<delBullet_eye>().showDiePar();
                    break;
                case "player_bullet":
                    bullet.GetComponent<delbullet>().showDiePar();
                    break;
                default:
                    break;
            }
            dieSe.Play();
            Destroy(enemy);
        }
    }
}
