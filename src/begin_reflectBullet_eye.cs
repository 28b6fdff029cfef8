/*
 * Hands a collision with an object named shine to the parent reflectBullet_eye by storing it and
 * raising its hit flag.
 */
using UnityEngine;

public class begin_reflectBullet_eye : MonoBehaviour {

	reflectBullet_eye rf;

	void Start () {
        rf = GetComponentInParent<reflectBullet_eye>();
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "shine")
        {
            rf._collision = collision;
            rf.hit = true;
        }
    }
 
}
