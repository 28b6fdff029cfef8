/*
 * Moves the object along the world z axis with the D and A keys at speed units per second, and
 * handles jumping and falling through its Rigidbody. While a downward ray of length touch finds
 * nothing and the body is not rising, Update adds extra downward acceleration with zero drag;
 * otherwise drag is 10. The K key adds upward acceleration only while grounded.
 */
using UnityEngine;

public class Cubemove : MonoBehaviour {
    private float Speed;
    Rigidbody cuberigid;
    public float speed = 10f;
    public float changet = 0.1f;
    public float Jumppower = 200f;
    public float slow = 5f;
    public float touch = 0.51f;
    public float manspeed;
    public float dpower;
   public float y;
    // Use this for initialization
    void Start ()
    {
        // The Rigidbody is cached once here, so the object must carry one before the first Update.
        cuberigid = gameObject.GetComponent<Rigidbody>();   
    }
    public bool IsGrounded()
    {     
        // The ray starts at the object's pivot and reaches touch units down, 0.51 by default, so
        // the pivot must sit within that distance of a surface to count as grounded.
        return Physics.Raycast(transform.position, -Vector3.up, touch);
    }
    void changy()
    {       
        y = transform.position.y;
    }
    void downf()
    {
       cuberigid.drag = 0;
       cuberigid.AddForce(Vector3.down * dpower, ForceMode.Acceleration);
    }
	// Update is called once per frame
	void Update ()
    {
        manspeed = cuberigid.velocity.y;
        if (Input.GetKey(KeyCode.D))
        {
            // speed is in units per second, so the movement does not depend on frame rate.
            gameObject.transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.World);
        }
        if (Input.GetKey(KeyCode.A))
        {
            gameObject.transform.Translate(Vector3.back * speed * Time.deltaTime, Space.World);
        }        
        if (!IsGrounded())
        {
            // Below 0.01 covers both falling and the near-zero velocity at the top of a jump, so
            // the extra pull starts at the apex; while rising, drag 10 slows the ascent instead.
            if (manspeed < 0.01f)
            {              
                cuberigid.AddForce(Vector3.down * dpower, ForceMode.Acceleration);
                cuberigid.drag = 0;              
            }
            else
            {
                cuberigid.drag = 10;
            }
        }
        else
        {
            cuberigid.drag = 10;      
            if (Input.GetKeyDown(KeyCode.K))
            {
                // ForceMode.Acceleration ignores mass; with the default 0.02 s physics step, 200
                // adds about 4 units per second of upward velocity.
                cuberigid.AddForce(Vector3.up * Jumppower, ForceMode.Acceleration);
            }
        }      
    }
}
