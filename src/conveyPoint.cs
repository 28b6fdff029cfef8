/*
 * Stores the first contact point of the latest collision with a collider tagged eye_bullet.
 */
using UnityEngine;

public class conveyPoint : MonoBehaviour {

    public ContactPoint point;

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.tag== "eye_bullet")
        {
            point = collision.contacts[0];
        }
    }
}
