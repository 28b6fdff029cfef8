/*
 * Keeps two UI boxes, found by name in the scene, floating beside teng and the player. Start
 * records each box's absolute x, y and z distances from its owner. Each frame, judgePos chooses
 * which z side each box belongs on from the gap between the two owners. tmoveTo and smoveTo then
 * snap x and y to the wanted spot and ease z toward it with SmoothDamp. The two boxes are always
 * placed on opposite z sides of their owners.
 */
using UnityEngine;

public class UImove : MonoBehaviour {
    Transform tengTran;
    Transform shiTran;
    Vector3 tengUIWantedPos;
    public Vector3 shiUIWantedPos;
    GameObject tengUI;
    GameObject shiUI;
    float svelocity;
    /// <summary>
    /// These carry SmoothDamp's current z velocity between frames, one per box; resetting them
    /// mid-move would make the easing jump.
    /// </summary>
    float tvelocity;
    public double judgeDis = 1f;
    public float speed = 1f;
    float tUiZDis = 1f;
    float tUiXDis = 1f;
    float tUiYDis = 1f;
    float sUiZDis = 1f;
    float sUiXDis = 1f;
    float sUiYDis = 1f;
    // Use this for initialization
    void Start ()
    {
        tengUI = GameObject.Find("tengBox");
        shiUI = GameObject.Find("shiBox");
        tengTran = gameManager.instance.teng.transform;
        shiTran = gameManager.instance.player.transform;
         // The distances are absolute, so the starting signs are lost; the wanted positions
         // reapply them: x always minus, y always plus, and z by side.
         tUiXDis = Mathf.Abs(tengUI.transform.position.x - tengTran.position.x);
         tUiYDis = Mathf.Abs(tengUI.transform.position.y - tengTran.position.y);
         tUiZDis = Mathf.Abs(tengUI.transform.position.z - tengTran.position.z);
        sUiXDis = Mathf.Abs(shiUI.transform.position.x - shiTran.position.x);
        sUiYDis = Mathf.Abs(shiUI.transform.position.y - shiTran.position.y);
        sUiZDis = Mathf.Abs(shiUI.transform.position.z - shiTran.position.z);
        // Starting layout: teng's box on the minus-z side and the player's box on the plus-z side.
        tengUIWantedPos = new Vector3(tengTran.position.x - tUiXDis, tengTran.position.y + tUiYDis, tengTran.position.z - tUiZDis);
        shiUIWantedPos = new Vector3(shiTran.position.x - sUiXDis, shiTran.position.y + sUiYDis, shiTran.position.z + sUiZDis);
    }
    void judgePos()
    {
        // Example with judgeDis 1: teng at z 5 and the player at z 3 give 2 > 1, so teng's box
        // goes to +z and the player's to -z. A gap within ±judgeDis keeps the previous targets, so
        // the boxes do not flip back and forth near the crossing.
        if (tengTran.position.z - shiTran.position.z > judgeDis)
        {
            tengUIWantedPos = new Vector3(tengTran.position.x - tUiXDis, tengTran.position.y + tUiYDis, tengTran.position.z + tUiZDis);
            shiUIWantedPos = new Vector3(shiTran.position.x - sUiXDis, shiTran.position.y + sUiYDis, shiTran.position.z - sUiZDis);
        }
        else if(tengTran.position.z - shiTran.position.z < -judgeDis)
        {
            tengUIWantedPos = new Vector3(tengTran.position.x - tUiXDis, tengTran.position.y + tUiYDis, tengTran.position.z - tUiZDis);
            shiUIWantedPos = new Vector3(shiTran.position.x - sUiXDis, shiTran.position.y + sUiYDis, shiTran.position.z + sUiZDis);
        }
    }
    void tmoveTo()
    {
        float nz = tengUI.transform.position.z;
        // speed is SmoothDamp's smooth time in seconds, roughly how long the box takes to settle
        // on the new z.
        nz = Mathf.SmoothDamp(nz, tengUIWantedPos.z, ref tvelocity, speed);
        tengUI.transform.position = new Vector3(tengUIWantedPos.x, tengUIWantedPos.y, nz);
    }
    void smoveTo()
    {
        float nz = shiUI.transform.position.z;
        nz = Mathf.SmoothDamp(nz, shiUIWantedPos.z, ref svelocity, speed);
        shiUI.transform.position = new Vector3(shiUIWantedPos.x, shiUIWantedPos.y, nz);
    }
    // Update is called once per frame
    void Update ()
    {
        judgePos();
        tmoveTo();
        smoveTo();
    }

}
