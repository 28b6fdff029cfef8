/*
 * Moves an object smoothly after a target. Each frame switchMode picks a wanted position by mode,
 * and Update eases the stored current X, Y and Z toward it. Mode 0 tracks the target with a
 * vertical bob and a Z band. Mode 1 bobs in place and sinks while no tagged ground is below. Mode
 * 2 heads for the go transform. The H key toggles between following and stopping. turnBody sets
 * the model's yaw to 25 or 155 degrees by which side of the target it is on along Z, unless
 * ableToTurn is off.
 */
using UnityEngine;

public class follower : MonoBehaviour
{
    public Transform target;
    public float slowY= 0.1f;
    public float slowZ1 = 0.1f;
    public float comparaZ = -1f;
    Vector3 wantedPosition;
    Vector3 targetPos;

    public Transform go;
    public GameObject model;

    float currentX;
    float currentY;
    float currentZ;

    float slowZ;
    public float slowZ2;

    public float randomY;

    public float addy;
    public float addx;
    public float addz;

    public int mode=0;
    public bool ableToTurn=true;

    public float touch;

    void Awake()
    {
        foreach(Transform t in transform)
        {
            if (t.name == "model")
            {
                model = t.gameObject;
            }
        }
        targetPos = target.position;
        wantedPosition = transform.position;
        wantedPosition.y = targetPos.y + addy + randomY;

        currentX = wantedPosition.x;
        currentY = wantedPosition.y;
        currentZ = wantedPosition.z;
    }

    /// <summary>
    /// Snaps current to wanted instead of easing. The Z side is chosen by whether the player's yaw
    /// is exactly 0.
    /// </summary>
    public void posInicial()
    {
        targetPos = target.position;
        wantedPosition = transform.position;
        wantedPosition.y = targetPos.y + addy + randomY;
        if (gameManager.instance.player.transform.localEulerAngles.y == 0)
        {
            wantedPosition.z = targetPos.z + addz + comparaZ;
        }
        else {
            wantedPosition.z = targetPos.z - addz - comparaZ;
        }
        
        currentX = wantedPosition.x;
        currentY = wantedPosition.y;
        currentZ = wantedPosition.z;
        
    }

    void turnBody()
    {
        if (ableToTurn)
        {
            if (transform.position.z - target.transform.position.z < 0)
            {
                model.transform.localRotation = Quaternion.Euler(0, 25, 0);
            }
            else
            {
                model.transform.localRotation = Quaternion.Euler(0, 155, 0);
            }
        }
    }

    void followPos()
    {
        targetPos = target.position;
        wantedPosition.x = targetPos.x + addx;
        // The Y aim flips between the two ends of a band around target height plus addy; inside
        // the band it keeps its last aim, which makes the bob. With target y 0, addy 1 and randomY
        // 0.2, reaching 0.81 aims at 1.2 and reaching 1.19 aims at 0.8.
        if (transform.position.y <= targetPos.y + addy - randomY + 0.01f)
        {
            wantedPosition.y = targetPos.y + addy + randomY;
        }
        else if (transform.position.y >= targetPos.y + addy + randomY - 0.01f)
        {
             wantedPosition.y = targetPos.y + addy - randomY;
        }

        // Keeps the Z offset from the target inside a band, easing with slowZ1 when outside it.
        // With comparaZ -1 and addz 0, an offset below -1 aims at target z - 1 and an offset above
        // 1 aims at target z + 1. In between, the wanted Z is left as it was and slowZ2 is used.
        if (transform.position.z-target.transform.position.z< comparaZ+addz)
        {
            wantedPosition.z = targetPos.z + addz + comparaZ;
            slowZ = slowZ1;
        }
        else if(transform.position.z - target.transform.position.z > -comparaZ - addz)
        {
            wantedPosition.z = targetPos.z - addz - comparaZ;
            slowZ = slowZ1;
        }
        else
        {
            slowZ = slowZ2;
        }
    }

    public bool touchGround()//判定脚下是否有地面
    {
        RaycastHit[] Hits;
        Hits = Physics.RaycastAll(transform.position, -Vector3.up, touch);
        foreach (RaycastHit r in Hits)
        {
            Debug.DrawRay(transform.position, Vector3.down, Color.green, touch);
            if (r.collider.gameObject.tag == "floodAndWall" || r.collider.gameObject.tag == "enemy" || r.collider.gameObject.tag == "cube")
            {
                return true;
            }
        }
        return false;
    }

    void YfloatPos()
    {

        if (!touchGround())
        {
            // targetPos is not re-read from the target in this mode, so each frame without ground
            // lowers the band by another 0.1.
            targetPos.y -= 0.1f;
        }
        if (transform.position.y <= targetPos.y + addy - randomY + 0.01f)
        {
            wantedPosition.y = targetPos.y + addy + randomY;
        }
        else if (transform.position.y >= targetPos.y + addy + randomY - 0.01f)
        {
            wantedPosition.y = targetPos.y + addy - randomY;
        }
    }

    void movePos(Transform pos)
    {
        wantedPosition = pos.position;
    }

    void switchMode()
    {
        switch (mode)
        {
            case 0:
                followPos();
                break;
            case 1:
                YfloatPos();
                break;
            case 2:
                if (go)
                {
                    movePos(go);
                }
                else
                {
                    // Without a go transform, mode 2 falls back to floating in place.
                    mode = 1;
                }
                break;
            default:
                break;
        }
    }

    float getSpeed()
    {
        float y = target.position.y - transform.position.y;
        float z = target.position.z - transform.position.z;
        return Mathf.Sqrt(y * y + z * z);
    }

    void Update()
    {
        switchMode();
        if (Input.GetKeyDown(KeyCode.H))
        {
            if (mode == 0)
            {
                stop();
            }
            else
            {
                follow();
            }
        }

        turnBody();
        // The factors are fractions per frame, so easing speed follows frame rate. Going from 0
        // toward 10 with 0.1, X reads 1, 1.9, 2.71.
        currentX=Mathf.Lerp(currentX, wantedPosition.x, 0.1f);
        currentY = Mathf.Lerp(currentY, wantedPosition.y, slowY);
        currentZ = Mathf.Lerp(currentZ, wantedPosition.z, slowZ);
        transform.position = new Vector3(currentX, currentY, currentZ);
        
    }


    public void follow()
    {
        ableToTurn = true;
        mode = 0;
    }

    public void rest()
    {
        ableToTurn = false;
        mode = 1;
    }

    public void stop()
    {
        ableToTurn = true;
        mode = 1;
    }
}
