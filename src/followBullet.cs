/*
 * Drives a bullet by physics. While followFlag is set it turns toward the player and is pushed
 * forward; otherwise it rises, with upFlag choosing heavy drag. Start finds the eye and par
 * children by name, and FixedUpdate needs both.
 */
using UnityEngine;

public class followBullet : MonoBehaviour
{
    public GameObject eye;
    public float rotateSpeed=0.1f;
    public float catchTime;
    public float upPower;
    public float deltime = 5f;
    public bool followFlag;
    public bool upFlag;
    GameObject par;
    Rigidbody rig;
    // Use this for initialization
    void Start()
    {
        rig = GetComponent<Rigidbody>();
        followFlag = false;
        foreach (Transform t in transform)
        {
            if (t.name == "eye")
            {
                eye = t.gameObject;
            }
            else if (t.name == "par")
            {
                par = t.gameObject;
            }
        }
    }

    private void FixedUpdate()
    {
        if (followFlag)
        {
            eye.transform.LookAt(gameManager.instance.player.transform);
            // The eye child faces the player at once, but the bullet turns only rotateSpeed of the
            // way toward it each physics step. With 0.1 it closes about a tenth of the remaining
            // angle per step.
            transform.rotation = Quaternion.Slerp(transform.rotation, eye.transform.rotation, rotateSpeed);
            rig.AddForce(transform.forward * catchTime, ForceMode.VelocityChange);
            rig.drag = 1f;
            upFlag = false;
        }
        else if (upFlag)
        {
            rig.AddForce(Vector3.up * upPower, ForceMode.Acceleration);
            rig.drag = 7;
            
        }
        else
        {
            rig.AddForce(Vector3.up * upPower, ForceMode.Acceleration);
            
            rig.drag = 1f;
        }
        // Points the par child against the velocity, like a trail; a bullet at rest keeps it.
        if (rig.velocity != Vector3.zero)
            par.transform.SetPositionAndRotation(par.transform.position, Quaternion.LookRotation(-rig.velocity));
    }
}
