/*
 * Spawns the go-up magic effect as a child once per shot. When i is 1, no effect has been spawned
 * yet and the player is not in the doublejump(up) state, get_GoUp instantiates it. magicOn turns
 * on when the effect's goUpMagic animation finishes, and both flags reset once the animator's
 * shooted is false.
 */
using UnityEngine;

public class magic : MonoBehaviour
{
    public GameObject magic_GoUp;
    public animations2 anim;
    public int i;
    public bool magicOn;
    public bool flag;
    public touchMagic touchE;

    GameObject _magic;
    brightUp[] brights;
    // Use this for initialization
    void Start()
    {
        magicOn = false;
        anim = gameManager.instance.player.GetComponent<animations2>();
        flag = false;
    }

    void changI()
    {
        i = 0;
    }


    public void get_GoUp()
    {
        // While touchE reports touch, nothing spawns and i stays as it is, so the next frame tries
        // again.
        if (touchE.touch)
        {
            return;
        }
        _magic = Instantiate(magic_GoUp, gameObject.transform.position, gameObject.transform.localRotation);
        _magic.transform.parent = gameObject.transform;
        i = 0;
        flag = true;
    }

    public void shine()
    {

        brights = GetComponentsInChildren<brightUp>();
        foreach (brightUp n in brights)
        {
            n.start();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (_magic != null)
        {
            if (_magic.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("goUpMagic"))
            {
                if (_magic.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 && !magicOn)
                {
                    magicOn = true;
                }
            }
        }

        if (!flag && i == 1)
        {
            if (!(anim.movement.GetCurrentAnimatorStateInfo(0).IsName("doublejump(up)")))
            {
                get_GoUp();
            }
        }

        if (!anim.shooted)
        {
            flag = false;
            magicOn = false;
        }

    }
}
