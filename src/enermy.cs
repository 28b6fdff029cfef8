/*
 * Tracks a cube's mass, which hurt lowers by one while switching on its goUp component. Update
 * maps masses 0 to 2 to a lift power and a target emission gain, eases the material's
 * _EmissionGain toward that target, and clamps the local tilt. Below mass 3 magicOn is true, and
 * the gun reads it to tell whether any cube is lifting.
 */
using UnityEngine;

public class enermy : MonoBehaviour
{
    public  GameObject backlight;
    public GameObject backparticle;
    public  GameObject bullet;
    float gainVelocity;
    public float deathback;
    public int mass;
    public int oriMass;

    public GameObject boom;
    goUp up;
    public Color eColor;
    public Color dColor;
    public float cBright;
    public float bulletpower = 1;
    public gun gun;
    public bool magicOn;
    float addBright;
    public float maxUpPower;
    void Start()
    {
        // oriMass is the value gun.press restores.
        oriMass = mass;
        up = gameObject.GetComponent<goUp>();
        dColor = GetComponent<Renderer>().material.GetColor("_DiffuseColor");
        eColor = GetComponent<Renderer>().material.GetColor("_EmissionColor");
    }

    public void showBacklight(Transform other)
    {
        Instantiate(backlight, other.gameObject.transform.position, other.gameObject.transform.localRotation);
    }

    float emissionGain;

    void goUp() { up.goUpOn = true; }

    private void Update()
    {
        // Masses outside 0 to 2, including negatives after repeated hurts, keep the last lift
        // power and addBright.
        switch (mass)
        {
            case 0:
                up.upPower = maxUpPower;
                addBright = 0.6f;
                break;
            case 1:
                up.upPower = 80000;
                addBright = 0.4f;
                break;
            case 2:
                up.upPower = 40000;
                addBright = 0.2f;
                break;
        }

        if (mass < 3)
        {
            magicOn = true;
            GetComponent<Renderer>().material.SetColor("_DiffuseColor", dColor);
            GetComponent<Renderer>().material.SetColor("_EmissionColor", eColor);
            // cBright is the SmoothDamp time, so the glow eases in over roughly that many seconds
            // instead of jumping.
            emissionGain = Mathf.SmoothDamp(emissionGain, addBright, ref gainVelocity, cBright);
        }
        else
        {
            magicOn = false;
            GetComponent<Renderer>().material.SetColor("_DiffuseColor", dColor);
            GetComponent<Renderer>().material.SetColor("_EmissionColor", eColor);
            emissionGain = Mathf.SmoothDamp(emissionGain, 0, ref gainVelocity, cBright);
        }
        GetComponent<Renderer>().material.SetFloat("_EmissionGain",emissionGain);



        // Euler angles come back in 0 to 360. An x in (20, 180) becomes 20, and an x in (180, 350)
        // becomes 350, which is -10; for example, 30 becomes 20 and 300 becomes 350.
        if (transform.localEulerAngles.x > 20)
        {
            if (transform.localEulerAngles.x < 180)
            {
                transform.localEulerAngles = new Vector3(20, 0, 0);
            }
        }
        if (transform.localEulerAngles.x < 350)
        {
            if (transform.localEulerAngles.x > 180)
            {
                transform.localEulerAngles = new Vector3(350, 0, 0);
            }
        }
        if (transform.localEulerAngles.z > 20)
        {
            if (transform.localEulerAngles.z < 180)
            {
                // Every clamp writes its own axis only, so it also clears the other two.
                transform.localEulerAngles = new Vector3(0, 0, 20);
            }
        }
        // z likewise stays within -20 to 20: a z of 300 is set to 340.
        if (transform.localEulerAngles.z < 340)
        {
            if (transform.localEulerAngles.z > 180)
            {
                transform.localEulerAngles = new Vector3(0, 0, 340);
            }
        }

    }
    public void hurt()
    {
        // Example: mass 2 becomes 1 after a hit, so from the next Update the lift power is 80000
        // and the target gain is 0.4.
        mass--;
        goUp();
    }
}
