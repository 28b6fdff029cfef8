/*
 * Makes a rigidbody float up. While goUpOn is set, gravity is off and one upward push is given
 * after putOff seconds. That push is armed only by touching ground with goUpOn off. Drag is
 * cleared while falling freely.
 */
using UnityEngine;

public class goUp : MonoBehaviour
{

    public bool goUpOn;
    Rigidbody body;
    public float putOff;
    public float upPower;
    public bool i;
    public float touch;

    float drag;
    // Use this for initialization
    void Start()
    {
        i = false;
        goUpOn = false;
        body = gameObject.GetComponent<Rigidbody>();
        drag = body.drag;
    }

    void up()
    {
        if (i)
        {
            gameObject.GetComponent<AudioSource>().Play();
            body.AddForce(Vector3.up * upPower);
            i = false;
        }
    }
    public bool IsGrounded()
    {
        return Physics.Raycast(transform.position, -Vector3.up, touch);
    }
    // Update is called once per frame
    void Update()
    {

        if (goUpOn)
        {
            body.useGravity = false;
            // This schedules a call every frame, but up pushes only while i is set and then clears
            // it, so one push is given per landing.
            Invoke("up", putOff);
        }
        else
        {
            CancelInvoke("up");
            body.useGravity = true;
        }
        if (IsGrounded() && !goUpOn)
        {
            i = true;
        }

        if (goUpOn)
        {
            body.drag = drag;
        }
        else if (body.velocity.y <= 0)
        {
            body.drag = 0f;
        }
        else
        {
            body.drag = drag;
        }
    }
}
