/*
 * Keeps one object alive across scene loads that carries the player's stats, ability flags, spawn
 * point and story progress. Awake keeps the first instance and destroys any later copy, and Start
 * also destroys any object named with the (Clone) suffix.
 */
using UnityEngine;

public class GlobalControl : MonoBehaviour {
    public static GlobalControl instance;
    public int HP;
    public int MP;
    public int EXP;
    public bool p_jumpFlag = true;
    public bool p_doubleJumpFlag = true;
    public bool p_moveFlag = true;
    public bool p_runFlag = true;
    public bool p_fireFlag = true;
    public bool p_shieldFlag = true;
    public bool p_turnFlag = true;

    public bool stillWithCam = true;
    public bool stillToTalk;
    /// <summary>
    /// -1 means no spawn point; GlobalControler.Start reads 0 or 1 to pick the pos0 or pos1 marker.
    /// </summary>
    public int p_pos = -1;
    /// <summary>
    /// GlobalControler.Start treats 0 as no saved progress.
    /// </summary>
    public float process;

    // Use this for initialization
    void Start () {
        if (GameObject.Find("GlobalControl(Clone)"))
        {
            Destroy(GameObject.Find("GlobalControl(Clone)"));
        }
    }

    void Awake()
    {
        if(instance!=null)
        {
            Destroy(gameObject);
        }else
        {
            instance = this;
        }
        DontDestroyOnLoad(this);
    }
}
