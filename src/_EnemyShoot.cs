/*
 * Fires pooled bullets while _EnemyMode holds shootFlag. shoot takes a bullet from objectPools
 * under key at this transform, plays the sound, resets it and pushes it along forward. It returns
 * the bullet's transform, or null when not firing.
 */
using UnityEngine;

public class _EnemyShoot : MonoBehaviour
{
    public GameObject bullet;
    public float shootpower;
    public float shootRate = 1.5f;
    public bool shootFlag;
    public float shootPutOff;

    public string key;


    public virtual void initialize()
    {
    }

    void Start ()
    {
        shootFlag = false;
        // Each instance draws its own rate within 0.1 of the set value; 1.5 becomes something from
        // 1.4 to 1.6.
        shootRate = Random.Range(shootRate - .1f, shootRate + .1f);
        initialize();
    }

    public virtual Transform shoot()
    {
        Transform shotTransform=null;
        if (shootFlag)
        {
            var bulletBody =
            objectPools.instance.create(key, bullet, this.transform.position, this.transform.rotation).GetComponent<Rigidbody>();

           GetComponent<AudioSource>().Play();

            bulletBody.gameObject.GetComponent<delBullet_eye>().Reset();

           bulletBody.AddForce(this.transform.forward * shootpower, ForceMode.Acceleration);

            shotTransform = bulletBody.transform;


        }
        return shotTransform;
    }



}
