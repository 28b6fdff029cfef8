/*
 * Fires volleys of pooled follower bullets and then makes them follow the player. Fire starts
 * RepeatFire, which records each bullet in bullets and links it back through _gun, then calls
 * BeginFollow. BeginFollow turns on each bullet's followFlag, raises the emission gain and shows
 * weakness. Each bullet calls checkList as it returns to the pool, and when none is active,
 * noFollow ends the follow phase. fireFlag and followFlag are read by the enemy's mode, animation,
 * sight and aim scripts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class enemy_FollowerShoot : _EnemyShoot {

    public List<Transform> bullets = new List<Transform>();
    public int bullet_num;
    public bool fireFlag = false;
    public bool followFlag = false;
    public bool shootedFlag = false;


    public MeshRenderer bodyMesh;
    private Material followLight;
    private float fLightIntensity;

    public GameObject weakness;

    public override void initialize()
    {
        key = "bullet_Follower";
        shootFlag = true;
        fireFlag = false;
        followFlag = false;
        shootedFlag = false;

        followLight = bodyMesh.materials[1];
        fLightIntensity = 0f;
    }

    public override Transform shoot()
    {
        if (shootFlag)
        {
            // The override draws a bullet from the pool at this transform, clears its follow flags
            // and pushes it forward by shootpower as a velocity change. When shootFlag is false,
            // it returns null.
            Rigidbody shellInstance = objectPools.instance.create(key, bullet, transform.position, transform.rotation).GetComponent<Rigidbody>();

            GetComponent<AudioSource>().Play();

            shellInstance.GetComponent<delBullet_Follower>().Reset();

            shellInstance.AddForce(transform.forward * shootpower, ForceMode.VelocityChange);

            return shellInstance.transform;
        }
        return null;
    }

    public void Fire()
    {
        StartCoroutine("RepeatFire");
    }

    IEnumerator RepeatFire()
    {
        fireFlag = true;
        shootFlag = true;
        shootedFlag = false;
        // Clearing the list makes checkList and BeginFollow deal only with this volley's bullets.
        bullets.Clear();

        for (int i = 0; i < bullet_num; i++)
        {
            // This calls the base class's shoot, not the override above. A null result is skipped.
            Transform t = base.shoot();

            if (t)
            {
                t.GetComponent<delBullet_Follower>()._gun = this;

                bullets.Add(t);
            }

            // Example with bullet_num 3: shots at 0, 0.5 and 1.0 s, a pause until 2.5 s, shots at
            // 2.5, 3.0 and 3.5 s, shootedFlag at 4.0 s, then BeginFollow at 5.0 s.
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < bullet_num; i++)
        {
            Transform t = base.shoot();

            if (t)
            {
                t.GetComponent<delBullet_Follower>()._gun = this;

                bullets.Add(t);
            }

            yield return new WaitForSeconds(0.5f);
        }

        shootedFlag = true;

        yield return new WaitForSeconds(1f);

        BeginFollow();
    }

    IEnumerator followLightUp(){

        while (fLightIntensity < 0.7f)
        {
            // Each physics step closes a tenth of the gap to 0.7, for example 0 to 0.07 to 0.133.
            fLightIntensity = Mathf.Lerp(fLightIntensity, 0.7f, 0.1f);
            followLight.SetFloat("_EmissionGain", fLightIntensity);
            yield return new WaitForFixedUpdate();
        }
        
    }


    IEnumerator followLightDown()
    {

        while (fLightIntensity > 0.05f)
        {
            // The gain shrinks by a tenth each physics step until it drops below 0.05.
            fLightIntensity = Mathf.Lerp(fLightIntensity, 0f, 0.1f);
            followLight.SetFloat("_EmissionGain", fLightIntensity);
            yield return new WaitForFixedUpdate();
        }
        
    }

    public bool checkList()
    {
        foreach (Transform t in bullets)
        {

            // Returns true at the first active bullet. An empty or fully returned list ends
            // following through noFollow.
            if (t.gameObject.activeInHierarchy)
            {
               
                return true;
            }
        }
        noFollow();
        return false;
    }

    public void BeginFollow()
    {
        if (checkList())
        {
            // Both light coroutines are stopped first, so only one of them changes the emission
            // gain.
            StopCoroutine("followLightDown");
            StopCoroutine("followLightUp");

            StartCoroutine("followLightUp");

            foreach (Transform t in bullets)
            {
                t.GetComponent<followBullet>().followFlag = true;
            }
            followFlag = true;

            weakness.SetActive(true);
       }
       
    }
    public void cancelFollow()
    {

        // checkList may call noFollow itself when no bullet is active, before the flags below are
        // set.
        if (checkList()) 
        {
            foreach (Transform t in bullets)
            {
                t.GetComponent<followBullet>().followFlag = false;
            }
        }

        fireFlag = false;
        StopCoroutine("RepeatFire");
        StopCoroutine("followLightDown");
        StopCoroutine("followLightUp");

        StartCoroutine("followLightDown");

        weakness.SetActive(false);

    }

    void noFollow()
    {
        // Firing stops here only after the whole volley has been fired (shootedFlag) and the
        // object has a parent. Before that, only the follow state, weakness and light are turned
        // off.
        if (shootedFlag && transform.parent)
        {
            if (transform.parent.GetComponent<enemy_FollowerAnim>())
            {
                transform.parent.GetComponent<enemy_FollowerAnim>().flag = true;
                transform.parent.GetComponent<enemy_FollowerAnim>().notLookDown();
            }
            StopCoroutine("RepeatFire");
            fireFlag = false;
        }
        followFlag = false;
        weakness.SetActive(false);

        StopCoroutine("followLightDown");
        StopCoroutine("followLightUp");


        StartCoroutine("followLightDown");
    }

    public void InterruptFire()
    {
        // Stops the volley without touching followFlag or the bullets already fired.
        fireFlag = false;
        StopCoroutine("RepeatFire");
        weakness.SetActive(false);
    }

}
