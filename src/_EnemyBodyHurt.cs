/*
 * Tracks hits and touches on an enemy body and applies damage to its enemy_hurt in two steps.
 * hurt_enter shakes the camera, marks beHited and plays the shared hurt sound. hurt_exit subtracts
 * damage and calls die once the bullet's hited flag is set. beTouch stays true while the player
 * keeps contact and for two seconds after. _EnemyMode reads beHited and beTouch to turn hostile.
 */
using UnityEngine;

public class _EnemyBodyHurt : MonoBehaviour
{
    public AudioSource hurtSe;

    public enemy_hurt hurt;

    public bool beHited;

    private GameObject tagObject;

    public bool beTouch;

    public virtual void initialize()
    {
    }

    private  void Start()
    {
        initialize();
        hurtSe = GameObject.Find("bodyHurtSE").GetComponent<AudioSource>();

        beHited = false;
    }

    public void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            beTouch = true;
            // Every frame of contact cancels and requeues forget, so beTouch clears only two
            // seconds after the last contact frame.
            CancelInvoke("forget");
            Invoke("forget",2f);
        }
    }

    public void forget()
    {
        beTouch = false;
        CancelInvoke("forget");
    }



    public virtual void hurt_enter(GameObject g)
    {
        ShakeCamera.instance.shake();
        switch (g.tag)
        {
          case "player_bullet":
            beHited = true;
            // The sound plays only when a 0.5 hit would leave life above zero: life 1 plays it,
            // life 0.5 does not.
            if(hurt.life-0.5f>0)
            {
              hurtSe.Play();
              tagObject = g;

              Debug.Log("hurt body in");
            }
            break;
          case "eye_bullet":
            if(g.GetComponent<delBullet_eye>().hited)
            {
              beHited = true;
              g.GetComponent<delBullet_eye>().hited = true;
              if(hurt.life-0.5f>0)
              {
                hurtSe.Play();
                tagObject = g;

                g.GetComponent<delBullet_eye>().showHurtPar();
              }
            }
            break;
        }
    }

    public virtual void hurt_exit(GameObject g, float damage = 0.5f)
    {
        switch (g.tag)
        {
            case "player_bullet":
                if(g.GetComponent<delbullet>().hited)
                {
                    tagObject = g;
                    hurt.life -= damage;
                    hurt.die(tagObject);
                }
                break;

                case "eye_bullet":
                if(g.GetComponent<delBullet_eye>().hited)
                {
                tagObject = g;
                g.GetComponent<delBullet_eye>().visualDestroy();
                hurt.life -= damage;
                hurt.die(tagObject);
                }
                break;

        }
    }

    }
