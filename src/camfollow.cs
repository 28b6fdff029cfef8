/*
 * Moves the camera smoothly toward a target Transform in LateUpdate, after objects have moved for
 * the frame. When the target sits on the player or teng, y and z follow it plus addy and addz, and
 * x keeps its last wanted value. Any other target is approached exactly. Each axis lerps by its
 * own factor every frame: z only in normal mode, and the camera stays put while stillFlag is set.
 * move switches targets and borrows slowX for y until checkMove reports arrival.
 */
using UnityEngine;

public class camfollow: MonoBehaviour {
    /// <summary>
    /// The values of mode: normal follows (0), stop divorces (1).
    /// </summary>
    public enum camMode { normal, stop }
    public Transform target;
    Transform playerTarget;
    Transform tengTarget;

    //最终的位置
    Vector3 wantedPosition;
    /// <summary>
    /// These are per-frame lerp fractions, so the speed depends on frame rate: with 0.1 a 10 unit
    /// gap becomes 9, then 8.1.
    /// </summary>
    public float slowY = 0.1f, slowZ = 0.1f, slowX = 0.1f;

    //摄像机当前的位置
    float currentX, currentY, currentZ;

    float rSlowY;
    /// <summary>
    /// magnifier sets wanted x from addXX, and xReset restores it from addx.
    /// </summary>
    public float addy, addx, addz, addXX;
    public int mode;//摄像机跟随是否和目标一起动，0：相对 1：绝对
    bool moveFlag;
    public bool stillFlag,followP;
    public bool moving;
    private Vector3 targetPos;
    // Use this for initialization
    void Start()
    {
        rSlowY = slowY;
        playerTarget = gameManager.instance.player.transform;
        tengTarget = gameManager.instance.teng.transform;
        targetPos = target.position;
        if (followP)
        {
            currentX = targetPos.x + addx;
            currentY = targetPos.y + addy;
            currentZ = targetPos.z + addz;
            stillFlag = false;
            // This writes the player's position into target's Transform, so the target then
            // coincides with the player and LateUpdate takes the offset branch.
            fllowPlayer();
            wantedPosition = playerTarget.position;
        }

        else
        {
            currentX = transform.position.x;
            currentY = transform.position.y;
            currentZ = transform.position.z;
            stillFlag = true;
            // A camera that is not following the player starts still and in stop mode, and it
            // stays put until move is called.
            mode = (int)camMode.stop;
        }
    }
    public void magnifier()
    {
        if (target == playerTarget)
        {
            wantedPosition.x = targetPos.x + addXX;
        }
    }
    public void xReset()
    {
        if (target.position == playerTarget.position)
        {
            wantedPosition.x = targetPos.x + addx;
        }
    }
    void follow()
    {
        stillFlag = false;
        moveFlag = true;
    }

    void divorce()
    {
        moveFlag = false;
    }
    public void Mode()
    {
        switch (mode)
        {
            case (int)camMode.normal:
                follow(); break;

            case (int)camMode.stop:divorce();break;
        }
    }
    public void move(Transform destination)
    {
        if (!moving) rSlowY = slowY;
        // slowY is changed for the move and put back when checkMove passes; rSlowY holds the old
        // value, kept from before the first of several moves.
        slowY = slowX;
        moving = true;
        target = destination;
        stillFlag = false;
        mode = (int)camMode.normal;
    }
    public void fllowPlayer()
    {
        target.position = playerTarget.position;
        mode = (int)camMode.normal;
    }
    public bool checkMove()
    {
        if (transform.position == wantedPosition)
        {
            return true;
        }
        return false;
    }
    // Update is called once per frame
    void LateUpdate()
    {
        targetPos = target.position;
        // This compares positions, not Transforms: any target lying exactly on the player or teng
        // is treated as that character.
        if (target.position != playerTarget.position && target.position != tengTarget.position)
        {
            wantedPosition = targetPos;
        }
        else
        {
            wantedPosition.z = targetPos.z + addz;
            wantedPosition.y = targetPos.y + addy;
        }
        Mode();
        if (moveFlag)
        {
            // In stop mode moveFlag is false, so only x and y keep easing.
            currentZ = Mathf.Lerp(currentZ, wantedPosition.z, slowZ);
        }
        currentY = Mathf.Lerp(currentY, wantedPosition.y, slowY);
        currentX = Mathf.Lerp(currentX, wantedPosition.x, slowX);
        // The current values keep easing while stillFlag holds; only the write to the camera is
        // skipped.
        if (!stillFlag)
        {
            transform.position = new Vector3(currentX, currentY, currentZ);
        }
        //目标位置已经达到
        if (Mathf.Abs(transform.position.x - wantedPosition.x) <= 0.01f)
        {
            if (Mathf.Abs(transform.position.y - wantedPosition.y) <= 0.01f)
            {
                if (Mathf.Abs(transform.position.z - wantedPosition.z) <= 0.01f)
                {
                    transform.position = wantedPosition;
                }
            }
           
        }

        if (checkMove())
        {
            // This restores the y factor saved before move borrowed slowX.
            slowY = rSlowY;
            moving = false;
        }
        
        
        
    }
    public Vector3 getWantPos()
    {
        return wantedPosition;
    }
}
