/*
 * On request, turns the object to face yaw 180 or yaw 0, keeping its x and z angles, but only
 * while gameManager allows turning.
 */
using UnityEngine;

public class turn2 : MonoBehaviour {

    public void turnLeft()
    {
        if(gameManager.instance.p_turnFlag)
        transform.eulerAngles=new Vector3(transform.eulerAngles.x,180,transform.eulerAngles.z);
    }
    public void turnRight()
    {
        if(gameManager.instance.p_turnFlag)
        transform.eulerAngles=new Vector3(transform.eulerAngles.x,0,transform.eulerAngles.z);
    }
}
