/*
 * Turns a noise object on while the grounded player falls faster than noiseMinSpeed or the
 * animator's x exceeds 0.8. It hides the object noiseDelTime seconds after the last such physics
 * step.
 */
using UnityEngine;

public class noiseMaker : MonoBehaviour
{
    Rigidbody _rigidbody;
    public float noiseMinSpeed;
    public Cubemove2 move;
    public playerControler controler;
    public GameObject noise;
    public Transform position;
    public float noiseDelTime;

    void Awake()
    {
        foreach(Transform t in transform){
            if(t.name=="position"){
                position=t;
            }
        }
    }
    void Start()
    {
        move = GetComponent<Cubemove2>();
        controler = GetComponent<playerControler>();
        _rigidbody = GetComponent<Rigidbody>();
        noise.SetActive(false);
    }

    void delNoise()
    {
        noise.SetActive(false);
    }

    private void FixedUpdate()
    {
        if (_rigidbody.velocity.y<=-noiseMinSpeed || animations2.instance.movement.GetFloat("x")>0.8f)
        {
            if (move.IsGrounded())
            {
                // Cancelling before the new Invoke restarts the timer, so continuous noise keeps
                // the object on.
                CancelInvoke("delNoise");
                noise.SetActive(true);
                Invoke("delNoise", noiseDelTime);
            }
        }
    }
}
