/*
 * Decides whether an enemy sees the player in two stages. CanSeePlayer checks range and a forward
 * cone from the eye, storing distance and whether the body may turn toward the player.
 * CanShootPlayer casts a ray to test that the line is clear, updating the player's seen flag and
 * attentionFlag on the way. watch needs both and always fails while the enemy is hurt.
 */
using UnityEngine;

public class _EnemySight : MonoBehaviour
{
    protected _EnemyAnim eAnim;
    public float eyeRange;
    public float distance;
    public bool turnAble;
    public float cos;
    public float fool;
    public bool attentionFlag;

    public float allowCos = .5f;

    public virtual void initialize()
    {

    }

    public void Start()
    {
        initialize();
        turnAble = true;
        attentionFlag = false;
    }

    public virtual bool CanSeePlayer(Transform turnEye)
    {
        Debug.DrawRay(turnEye.position,turnEye.forward*eyeRange,Color.red);
        Vector3 vector = gameManager.instance.player.transform.position - turnEye.position;

        Debug.DrawRay(turnEye.position,vector,Color.green);
        distance =  vector.magnitude;


        if (distance <= eyeRange)
        {
            // The turn test uses the parent's right axis rather than the eye's forward, so it
            // follows the body and not the swivelling eye.
            cos = Vector3.Dot(vector,transform.parent.right) / distance;

            if (cos >= allowCos)
            {//allowCos是判断转动的范围
                turnAble = true;
            }
            else
            {
                turnAble = false;
            }

            float cosToEye = Vector3.Dot(vector, turnEye.forward) / distance;
            // 0.7 as a cosine allows about 45 degrees off the eye's forward. A player straight
            // ahead gives 1 and passes; one at right angles gives 0 and fails.
            if (cosToEye > 0.7f)
            {
                return true;
            }

        }
        return false;
    }
    public bool CanShootPlayer(Transform turnEye)
    {
        Ray ray = new Ray(turnEye.position,gameManager.instance.player.transform.position-turnEye.position);
        Debug.DrawRay(turnEye.position, gameManager.instance.player.transform.position - turnEye.position, Color.blue);
        RaycastHit hit;

        
        // The ray tests every layer except 2, 9, 14 and 15, and stops at the first hit within
        // eyeRange.
        int layerMask = ~(1<<15| 1 << 9 | 1 << 2 | 1 << 14);
        if (Physics.Raycast(ray, out hit, eyeRange, layerMask))
        {
            if (hit.collider.tag == "playerBody" || hit.collider.tag == "Player"|| hit.collider.tag == "handMagic")
            {
                if (hit.distance <= eyeRange)
                {
                    player_amazingCloth.instance.seen = true;
                    attentionFlag = false;
                    return true;
                }

            }

            // A collider tagged attention and named _hide raises attentionFlag only while
            // clothFlag is false. Other attention objects change nothing. Any other non-player hit
            // clears both seen and attentionFlag.
            if (hit.collider.tag == "attention")
            {
                switch (hit.collider.name)
                {
                    case "_hide":
                        if (!player_amazingCloth.instance.clothFlag)
                        {
                            attentionFlag = true;

                        }
                        else attentionFlag = false;
                        break;
                }

            }
            else
            {
                player_amazingCloth.instance.seen = false;
                attentionFlag = false;
            }
        }
            return false;
    }
    

    public bool watch(Transform turnEye)
    {
        if (!eAnim.hurtFlag)
        {
            // distance is the value CanSeePlayer has just stored, so a player within 0.5 counts
            // even outside the cone. Both routes still need a clear ray.
            if (CanSeePlayer(turnEye) || distance <= 0.5f)
            {
                if (CanShootPlayer(turnEye))
                {
                    return true;
                }
            }
        }
        return false;
    }


}
