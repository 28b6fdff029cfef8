/*
 * Fires the player's bullets from pools and tracks ammunition. Start caches the player's body,
 * animation and magic hand, plus every object tagged cube at that moment. shoot spends one bullet,
 * spawns muzzle effects and a bullet pushed opposite the gun's forward, and pushes the player
 * forward as recoil. press refills the count and restores every cube's mass and lift.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class gun : MonoBehaviour
{
    public Transform shinePos;
    public GameObject bullet;
    Rigidbody playerBody;
    animations2 anim;
    magic hand;
    AudioSource shootSE;
    public GameObject magic;
    public GameObject gunfire;
    public GameObject gunPar;
    public float Back;
    public float shootpowwer;
    ArrayList cubeList = new ArrayList();
    public int numBullet;
    public int oNumBullet;
    public float pressTime;
    private void Start()
    {
        oNumBullet = numBullet;
        // Cubes that appear after Start are not in this list, so press and checkGoUp ignore them.
        cubeList.AddRange(GameObject.FindGameObjectsWithTag("cube"));
        anim = gameManager.instance.player.transform.GetComponentInChildren<animations2>();
        playerBody = gameManager.instance.player.GetComponent<Rigidbody>();
        shootSE = gameObject.GetComponent<AudioSource>();
        hand = gameManager.instance.player.GetComponentInChildren<magic>();
    }
    bool checkGoUp()
    {
        foreach(GameObject g in cubeList)
        {
            if (g.GetComponent<enermy>().magicOn)
            {
                return true;
            }
        }
        return false;
    }

    public void press()
    {
        numBullet = oNumBullet;
        foreach (GameObject g in cubeList)
        {
            g.GetComponent<goUp>().goUpOn = false;
            g.GetComponent<enermy>().mass = g.GetComponent<enermy>().oriMass;
        }
    }
    public void shoot() //发射原型
    {
        // Once numBullet reaches 0 every call returns here, until press refills it.
        if (numBullet <= 0 || !hand.magicOn || anim.noShoot) return;
        hand.shine();
        shootSE.Play();
        GameObject fire = objectPools.instance.create("gunFire", gunfire, shinePos.position, transform.rotation);
        objectPools.instance.create("gunPar", gunPar, shinePos.position, Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + 180, transform.eulerAngles.z));
        numBullet--;
        // Parenting the muzzle fire to the magic object makes it follow that object after
        // spawning.
        fire.transform.parent = magic.transform;

        Rigidbody bulletBody = objectPools.instance.create("bullet_player", bullet, transform.position, transform.rotation).GetComponent<Rigidbody>();
        // Reset runs before the force is applied, because Reset zeroes the bullet's velocity.
        bulletBody.gameObject.GetComponent<delbullet>().Reset();
        //逆向运动

        bulletBody.AddForce(-gameObject.transform.forward * shootpowwer, ForceMode.VelocityChange);
        // VelocityChange ignores mass, so the bullet gains shootpowwer and the player gains Back
        // units per second of speed at once.
        playerBody.AddForce(gameObject.transform.forward * Back, ForceMode.VelocityChange);
        anim.delaySB();
        anim._noShoot = true;
    }

}
