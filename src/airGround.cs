/*
 * Lets a platform tilt under the player and spring back. Player collisions clear backFlag and
 * leaving sets it. Each physics step keeps the x tilt within turnRange of level. With backFlag
 * set, x and z position and y and z rotation are frozen while the platform eases back to its start
 * pose. Under the player, it may sink up to yRange before its vertical speed is damped and its
 * position frozen.
 */
using UnityEngine;

public class airGround : MonoBehaviour {

    public Rigidbody rig;
    public float yRange = .2f;
    public float backTime = 0.1f;
    public float slowTime;
    public float turnRange = 5;

    private Vector3 originalPos;
    private Quaternion originalRot;

    public bool backFlag;

    public void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            backFlag = false;
        }
    }

    public void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            backFlag = true;

        }
    }


    void Start ()
    {
        backFlag = true;
        originalPos = transform.position;
        originalRot = transform.rotation;
        rig = GetComponent<Rigidbody>();
    }
	
	void FixedUpdate () {
		// localEulerAngles.x reads 0 to 360, so a forward tilt above turnRange (below 180) and a
		// backward tilt below 360 - turnRange (above 180) are clamped, and y and z are zeroed.
		// With turnRange 5, 10 becomes 5 and 350 becomes 355.
		if(transform.localEulerAngles.x>turnRange)
        {
            if(transform.localEulerAngles.x<180)
            {
                transform.localEulerAngles = new Vector3(turnRange, 0, 0);
            }
        }

        if (transform.localEulerAngles.x < (360-turnRange))
        {
            if (transform.localEulerAngles.x > 180)
            {
                transform.localEulerAngles = new Vector3(360-turnRange, 0, 0);
            }
        }

        if(backFlag)
        {
            rig.constraints = RigidbodyConstraints.FreezePositionX
                    | RigidbodyConstraints.FreezePositionZ
                    | RigidbodyConstraints.FreezeRotationY
                    | RigidbodyConstraints.FreezeRotationZ;
            // Each pull back moves backTime of the remaining gap per step. It stops inside 1
            // degree or 0.1 units, so a small offset may remain.
            if(Mathf.Abs(transform.rotation.eulerAngles.x - originalRot.eulerAngles.x)>=1f)
                {
                transform.rotation = Quaternion.Lerp(transform.rotation, originalRot, backTime);
                 }
            if (Mathf.Abs(transform.position.y- originalPos.y) >=.1f)
                {
                
                transform.position = Vector3.Lerp(transform.position, originalPos, backTime);
                }
        }
        else
        {
            // Past yRange, a vertical speed above 0.3 is lerped toward zero by slowTime each step.
            // Once slower, y is frozen as well, and these freezes hold until the player leaves and
            // the other set replaces them.
            if(Mathf.Abs(transform.position.y - originalPos.y) > yRange)
         {
                if (Mathf.Abs(rig.velocity.y) >0.3f)
                    {
                    rig.velocity = Vector3.LerpUnclamped(rig.velocity, Vector3.zero, slowTime);
                    }
                else
                    {
                    rig.constraints = RigidbodyConstraints.FreezePositionX
                       | RigidbodyConstraints.FreezePositionY
                       | RigidbodyConstraints.FreezePositionZ
                       | RigidbodyConstraints.FreezeRotationY
                       | RigidbodyConstraints.FreezeRotationZ;
                    }
                    }
                   
        }
	}
}
