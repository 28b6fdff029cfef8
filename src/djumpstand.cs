/*
 * When get_stand is called, spawns the stand from the jumpstand pool at this object's position and
 * rotation.
 */
using UnityEngine;

public class djumpstand : MonoBehaviour {
    public GameObject stand;
    public void get_stand()
    {

        objectPools.instance.create("jumpstand", stand, transform.position, transform.rotation);
    }


	}
