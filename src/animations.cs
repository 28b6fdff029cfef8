/*
 * Drives the Animator from the player's state. The jump bool is true while Cubemove's ray finds no
 * ground, and the float x eases toward 1 while A or D is held on the ground and toward 0
 * otherwise.
 */
using UnityEngine;

public class animations : MonoBehaviour {
    Animator movement;
    public Cubemove touch;
    public float SpeedOfWalk;
    public float SpeedOfJump;   
    float x;
    float xVelocity;
    public float xmovego = 0.5f;
    public float xmovestop = 0.5f;  
    // Use this for initialization
    void Start ()
    {
        movement = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update ()
    {
        if (touch.IsGrounded())
        {
            movement.SetBool("jump", false);
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
            {
                // Both directions use xmovego as the smooth time; x is left unchanged while
                // airborne.
                x = Mathf.SmoothDamp(x, 1, ref xVelocity, xmovego);
                movement.SetFloat("x", x);
            }
            else
            {
                x = Mathf.SmoothDamp(x, 0, ref xVelocity, xmovego);
                movement.SetFloat("x", x);
            }
        }
        else
        {
            movement.SetBool("jump", true);
        }
    }
}
