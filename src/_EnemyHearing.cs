/*
 * Lets an enemy hear noise triggers. While a collider tagged noise stays inside, its transform is
 * stored and heared is set. forget clears heared forgetTime seconds after the last such frame.
 * canSeeNoise tells _EnemyMode whether that noise lies inside the eye's forward cone.
 */
using UnityEngine;

public class _EnemyHearing : MonoBehaviour
{
    public Transform noisePosition;
    public float forgetTime;
    public bool heared;
    public float cos;
    public float distance;
    public bool turnAble;
    public virtual void initialize()
    {
    }

    private  void Start()
    {
        initialize();
        heared = false;
    }


    public void forget()
    {
            CancelInvoke("forget");
            heared = false;
    }

    public void OnTriggerStay(Collider noiser)
    {
         if (noiser.tag == "noise" && noiser.transform!=null)
         {
            noisePosition = noiser.transform;
            heared = true;
            CancelInvoke("forget");
            Invoke("forget", forgetTime);
         }

    }

    public bool canSeeNoise(Transform turnEye)
    {
        if(heared&&noisePosition)
        {
            Vector3 vector = noisePosition.position - turnEye.position;
            distance = vector.magnitude;
            // cos is the cosine between the eye's forward and the direction to the noise, and 0.5
            // accepts up to 60 degrees either side. A noise 90 degrees off gives 0 and fails.
            cos = Vector3.Dot(vector, turnEye.forward) / distance;
            if (cos >= 0.5f)
            {
                turnAble = true;
                return true;
            }
            else
            {
                turnAble = false;
                return false;
            }
        }
            return false;
    }



}
