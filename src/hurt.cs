/*
 * Spawns a pooled hurt effect at bulletFace and pushes the player along this object's forward by
 * back times this object's speed (back 2 at speed 5 gives 10). It then marks the player hurt.
 */
using UnityEngine;

public class hurt : MonoBehaviour
{
    public GameObject hurtPar;
    public Transform bulletFace;
    public float back;
    hurted_player hurted;
    Rigidbody _rigbody;
    void Start()
    {
        hurted = gameManager.instance.player.GetComponentInChildren<hurted_player>();
        _rigbody = gameManager.instance.player.GetComponent<Rigidbody>();
    }

    public void hurtPlayer()
    {
        objectPools.instance.create("p_hurtPar", hurtPar, bulletFace.position, bulletFace.rotation);

        float power = Mathf.Abs(GetComponent<Rigidbody>().velocity.magnitude);
        _rigbody.AddForce(transform.forward * back * power, ForceMode.Acceleration);
        hurted.hurtFlag = true;
    }



}
