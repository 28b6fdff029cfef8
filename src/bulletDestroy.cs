/*
 * Stops the bullet's Rigidbody and spawns a pooled par effect, keyed by parKey, at the bullet's
 * current position and rotation.
 */
using UnityEngine;

public class bulletDestroy : MonoBehaviour {
    public GameObject par;
    public string parKey;
    public void showPar()
    {
        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        objectPools.instance.create(parKey, par, transform.position, transform.rotation);
    }
}
